/*
 * Tracks forward or reverse gear, shows the matching sprite and exposes the state through a static
 * instance and getGear. Gear clicks also drive the last steps of the level 1 tutorial kept in
 * GameContol, and each step is saved to PlayerPrefs.
 */
using CARCONTROLLERENGINE;
using UnityEngine;
using UnityEngine.UI;

public class GearController : MonoBehaviour
{
    public static GearController instance;

    public GEAR gear;
    public Image gearImage;
    public Sprite ForwordImage, backwordImage;
    private void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        gear = GEAR.FRONT;
        gearImage.GetComponent<Image>();
        gearImage.sprite = ForwordImage;
    }
    public void onClickOnGear()
    {
        // Shifting is locked while the tutorial is at step 2 or earlier.
        if (GameContol.Insatnce.tutorialCount <= 2)
        {
            return;
        }

        if (gear == GEAR.FRONT)
        {
            gear = GEAR.BACK;
            gearImage.sprite = backwordImage;
            // Step 3 to 4: the first shift into reverse swaps tutorial panels 3 and 4.
            if (GameContol.Insatnce.tutorialCount == 3)
            {
                GameContol.Insatnce.tutorialCount = 4;
                PlayerPrefs.SetInt("tutorialCount", GameContol.Insatnce.tutorialCount);
                GameContol.Insatnce.TutorialPannal.transform.GetChild(4).gameObject.SetActive(true);
                GameContol.Insatnce.TutorialPannal.transform.GetChild(3).gameObject.SetActive(false);
            }
        }
        else
        {
            gear = GEAR.FRONT;
            gearImage.sprite = ForwordImage;
            // Step 4 to 5: shifting back to forward finishes the tutorial and removes its panel
            // after one second.
            if (GameContol.Insatnce.tutorialCount == 4)
            {
                GameContol.Insatnce.tutorialCount = 5;
                PlayerPrefs.SetInt("tutorialCount", GameContol.Insatnce.tutorialCount);
                Destroy(GameContol.Insatnce.TutorialPannal, 1f);
            }
        }
    }

    public GEAR getGear()
    {
        return gear;
    }
}
