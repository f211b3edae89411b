/*
 * On wake, finds the GameManager object by its scene path, activates its LevelsRoot and moves this
 * level under it.
 */
using UnityEngine;

public class Level : MonoBehaviour
{
    public Transform StartingPoint;
    public Transform EndingPoint;

    public void ResetLevel()
    {

    }

    void Awake()
    {
        GameManager gameManager = GameObject.Find("Managers/GameManager").GetComponent<GameManager>();

        gameManager.LevelsRoot.gameObject.SetActive(true);
        transform.parent = gameManager.LevelsRoot;
    }
}
