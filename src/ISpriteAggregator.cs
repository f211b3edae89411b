/*
 * Contract for gathering sprite frames and their source textures, using the supplied delegates to
 * load assets and to map between asset paths and GUIDs.
 */
using UnityEngine;

public interface ISpriteAggregator
{
	void Aggregate( PathFromGUIDDelegate guid2Path, LoadAssetDelegate load, GUIDFromPathDelegate path2Guid );
	Texture2D[] SourceTextures { get; }
	CSpriteFrame[] SpriteFrames { get; }
}
