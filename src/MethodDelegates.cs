using UnityEngine;

// delegate for loading assets
public delegate Object LoadAssetDelegate( string path, System.Type type );

/// <summary>
/// Same signature as LoadAssetDelegate, kept as a separate type.
/// </summary>
public delegate Object AssetLoaderDelegate( string path, System.Type type );

// delegate for getting asset path from it's guid
public delegate string PathFromGUIDDelegate( string path );

// delegate for getting a guid from an asset
public delegate string GUIDFromPathDelegate( string guid );

/// <summary>
/// Returns the asset's path.
/// </summary>
public delegate string GetAssetPathDelegate( Object asset );

/// <summary>
/// Bit flags that choose which parts of a control are copied; combine them with bitwise OR.
/// </summary>
public enum ControlCopyFlags {
	Appearance = 1 << 0,
	Sound = 1 << 1,
	Text = 1 << 2,
	Data = 1 << 3,
	State = 1 << 4,
	Transitions = 1 << 5,
	Invocation = 1 << 6,
	Settings = 1 << 7,
	/// <summary>
	/// Sets the low 16 bits, so it covers every flag above and any added up to bit 15.
	/// </summary>
	All = 0xFFFF
}
