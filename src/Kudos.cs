/*
 * This singleton banner shows a cheer or frustrated kudos. ShowKudosType enables one graphic and
 * one random text, then tweens itself into view. After the move and a 1 s wait, HideKudos tweens
 * it off and OnKudosHidden reports the type to GameManager. canShowKudosNow blocks new banners
 * until the banner is hidden, and kudosShowing carries the type through the sequence.
 */
using UnityEngine;

public class Kudos : MonoBehaviour
{

    //
    // Singleton
    //
    public static Kudos Instance = null;

    //
    // Public Enum
    //
    public enum KudosType
    {
        CHEERS,
        CONFUSED,
        FRUSTRATED,
        NONE
    }

    //
    // Public variables
    //
    public Transform gfxCheers;
    public Transform gfxConfused;
    public Transform gfxFrustrated;

    public Transform[] positiveTexts;
    public Transform[] confusedTexts;
    public Transform[] frustratedTexts;

    public bool canShowKudosNow = true;
    public KudosType kudosShowing = KudosType.NONE;

    //
    // Private variables
    //
    private int lastPositive = -1;
    private int lastFrustrated = -1;

    // Use this for initialization
    void Start()
    {
        if (Instance == null)
        {
            // Only the first instance to start registers; later ones leave Instance unchanged.
            Instance = this;        // Register as sole instance of this singleton
        }
    }

    /// <summary>
    /// Shows the kudos type.
    /// </summary>
    /// <param name="pType"></param>
    public void ShowKudosType(KudosType pType)
    {
        // Check if we can show Kudos now.
        if (canShowKudosNow == false || pType == KudosType.NONE || pType == KudosType.CONFUSED)
        {
            return;
        }

        // Handle determination of what text to show
        SetGOActiveRecursive(gfxCheers.gameObject, false);
        SetGOActiveRecursive(gfxConfused.gameObject, false);
        SetGOActiveRecursive(gfxFrustrated.gameObject, false);

        // This holds the index last shown for the type, so the reroll loop can avoid repeating it.
        int currentIndex = -1;

        Transform[] textToUse = null;
        if (pType == KudosType.CHEERS)
        {
            SetGOActiveRecursive(gfxCheers.gameObject, true);
            textToUse = positiveTexts;
            currentIndex = lastPositive;
        }
        else if (pType == KudosType.CONFUSED)
        {
            SetGOActiveRecursive(gfxConfused.gameObject, true);
            textToUse = confusedTexts;
            
        }
        else if (pType == KudosType.FRUSTRATED)
        {
            SetGOActiveRecursive(gfxFrustrated.gameObject, true);
            textToUse = frustratedTexts;
            currentIndex = lastFrustrated;
        }

        if (textToUse != null && textToUse.Length > 0)
        {
            foreach (Transform item in textToUse)
            {
                item.gameObject.SetActive(false);
            }

            int index = Random.Range(0, textToUse.Length);
            // The draw repeats until it differs from the last pick, unless there is only one text.
            // With 3 texts and a last pick of 1, a roll of 1 is redrawn, so 0 or 2 is shown.
            while (textToUse.Length > 1 && index == currentIndex)
            {
                index = Random.Range(0, textToUse.Length);
            }
            textToUse[index].gameObject.SetActive(true);

            if (pType == KudosType.CHEERS)
            {
                lastPositive = index;
            }
            else if (pType == KudosType.FRUSTRATED)
            {
                lastFrustrated = index;
            }

        }


        // Position to center of screen
        Vector3 centerWorld = GameManager.Instance.GUICam.ViewportToWorldPoint(new Vector3(.5f, 0, 0));
        // The GUI camera's bottom-centre viewport point is converted into the parent's local space
        // because MoveTo works in Space.Self. Only its y is used, and x is set to 0.
        centerWorld = transform.parent.InverseTransformPoint(centerWorld);

        AnimManager.MoveTo( transform, new Vector3( 0,centerWorld.y,0 ), 0.5f, EaseFunctions.ExpoEaseOut, Space.Self );
        AnimManager.WaitFor( transform, 1f );
        AnimManager.Callback( transform, new CallBackAction.NotifyDelegate(HideKudos ) );

        // This stays false until OnKudosHidden, so triggers cannot start a second banner
        // mid-sequence.
        canShowKudosNow = false;
        kudosShowing = pType;

        SFX2DManager.Instance.PlaySFX(SFX2DManager.Instance.sfxKudosIn);

    }

    /// <summary>
    /// Animates the kudos off screen
    /// </summary>
    public void HideKudos()
    {
        // A local y of -500 is the off-screen rest position; OnKudosHidden runs after the 0.25 s
        // move and wait.
        AnimManager.MoveTo( transform, new Vector3( 0,-500,0), 0.25f, EaseFunctions.CubicEaseOut, Space.Self );
        AnimManager.WaitFor( transform, 0.25f );
        AnimManager.Callback( transform, new CallBackAction.NotifyDelegate(OnKudosHidden) );


        // Play sound
        if( kudosShowing == KudosType.CHEERS || kudosShowing == KudosType.FRUSTRATED )
        {
            SFX2DManager.Instance.PlaySFX( SFX2DManager.Instance.sfxKudosOut );
        }


    }

    /// <summary>
    /// Called when kudos have been animated off screen
    /// </summary>
    public void OnKudosHidden()
    {
        canShowKudosNow = true;
        // GameManager is notified before kudosShowing is reset, so it receives the type that was
        // shown.
        GameManager.Instance.OnKudosComplete(kudosShowing);
        kudosShowing = KudosType.NONE;
    }

    /// <summary>
    /// Sets a gameobject to active to not, and recursively applies it to all children
    /// </summary>
    /// <param name="toHide"></param>
    private void SetGOActiveRecursive(GameObject toHide, bool isActive)
    {
        if (toHide == null)
        {
            return;
        }
        // Children are set first, then the object itself, applied depth-first through the whole
        // hierarchy.
        for (int i = 0; i < toHide.transform.childCount; i++)
        {
            SetGOActiveRecursive(toHide.transform.GetChild(i).gameObject, isActive);
        }

        toHide.SetActive(isActive);
    }

}
