/*
 * Shows a step-by-step tutorial overlay whose arrow, text and click region point at one button at
 * a time, and saves progress in PlayerPrefs under tutorialStep. Awake loads the saved step and
 * publishes the singleton. A caller asks ShowTutorial for a step, a click on the overlay is
 * relayed to the target button through OnButtonClicked, and HideTutorial advances and saves the
 * step.
 */
using System.Collections.Generic;
using UnityEngine;

public class TutorialManager : MonoBehaviour {

    #region Instance
    public static TutorialManager Instance;
    #endregion

    #region Data
    private class TutorialData {
        public Vector3 ArrowPos;
        public Vector3 ArrowRot;
        public Vector3 DescrPos;
        public string DescrText;

        public TutorialData(Vector3 arrowPos, Vector3 arrowRot, Vector3 descrPos, string descrText) {
            ArrowPos = arrowPos;
            ArrowRot = arrowRot;
            DescrPos = descrPos;
            DescrText = descrText;
        }
    }

    /// <summary>
    /// Entries are indexed by currentStep, so only steps 0 and 1 have data. Positions are local to
    /// the arrow and description parents.
    /// </summary>
    private readonly List<TutorialData> tutorData = new List<TutorialData>() {
        new TutorialData(
            new Vector3(-131.2f, 133.2f, 0.0f),
            new Vector3(0.0f, 0.0f, 0.0f),
            new Vector3(-49.81f, 52.3f, 0.0f),
            "Tap to download dealer."
        ),
        new TutorialData(
            new Vector3(125.02f, -268.71f, 0.0f),
            new Vector3(0.0f, 0.0f, -180.0f),
            new Vector3(70.4f, -137.0f, 0.0f),
            "You can delete downloaded data for dealer.\nYou will be able to download data again at any time."
        )
    };
    #endregion

    #region Inspector
    [SerializeField] private GameObject tutorialObjects;
    [SerializeField] private UISprite arrow;
    [SerializeField] private UILabel description;
    /// <summary>
    /// Moved over the target button and resized to its collider so the overlay's click area matches
    /// the button.
    /// </summary>
    [SerializeField] private BoxCollider boxCollider;
    [SerializeField] private UIButton okButton;
    #endregion

    #region Public variables
    public int CurrentStep {
        get { return currentStep; }
    }
    #endregion

    #region Private data   
    private int currentStep = 0;
    private UIButton toClickButton;
    #endregion

    private void Awake() {
        Instance = this;

        currentStep = PlayerPrefs.GetInt("tutorialStep", 0);
    }

    /// <summary>
    /// Shows the current step's content without checking a step number or changing the OK button's
    /// state.
    /// </summary>
    public void ShowNextTutorial(UIButton btn) {
        tutorialObjects.SetActive(true);
        arrow.transform.localPosition = tutorData[currentStep].ArrowPos;
        arrow.transform.localRotation = Quaternion.Euler(tutorData[currentStep].ArrowRot);
        description.transform.localPosition = tutorData[currentStep].DescrPos;
        description.text = tutorData[currentStep].DescrText;
        toClickButton = btn;
        boxCollider.transform.position = toClickButton.transform.position;
        boxCollider.size = toClickButton.GetComponent<BoxCollider>().size;
    }

    /// <summary>
    /// Shows the step only when tutorNum equals the saved step, and returns whether it did. With
    /// withOk set, the OK button becomes the click target instead of btn.
    /// </summary>
    public bool ShowTutorial(int tutorNum, UIButton btn, bool withOk = false) {
        if (tutorNum == currentStep) {
            tutorialObjects.SetActive(true);
            arrow.transform.localPosition = tutorData[currentStep].ArrowPos;
            arrow.transform.localRotation = Quaternion.Euler(tutorData[currentStep].ArrowRot);
            description.transform.localPosition = tutorData[currentStep].DescrPos;
            description.text = tutorData[currentStep].DescrText;
            if (!withOk) {
                okButton.gameObject.SetActive(false);
                toClickButton = btn;
                boxCollider.transform.position = toClickButton.transform.position;
                boxCollider.size = toClickButton.GetComponent<BoxCollider>().size;
            } else {
                okButton.gameObject.SetActive(true);
                toClickButton = okButton;
                boxCollider.transform.position = okButton.transform.position;
                boxCollider.size = okButton.GetComponent<BoxCollider>().size;
            }            
            return true;
        }
        return false;
    }

    /// <summary>
    /// The active check means repeated hides advance the step only once for each shown overlay.
    /// </summary>
    public void HideTutorial() {
        if (tutorialObjects.activeSelf) {
            tutorialObjects.SetActive(false);
            currentStep++;
            PlayerPrefs.SetInt("tutorialStep", currentStep);
        }
    }

    public void OnButtonClicked() {
        // Runs only the first onClick delegate of the target and then hides, so the step advances
        // after the button's action.
        toClickButton.onClick[0].Execute();
        HideTutorial();
    }
}
