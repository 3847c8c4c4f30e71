/*
 * Runs a step-by-step tutorial overlay for chosen levels, holding game time while it shows. Start
 * maps the current level to a position in tutorialTargetLevel; that same position selects the
 * entry in tutorialMessageParents whose children are the steps. After a countdown in Update,
 * BeginTutorial shows the first child. Each NextStep hides the current child and shows the next,
 * and after the last one FinishTutorial destroys the overlay, restores the time scale and, when
 * needShowReadyInFinishTutorial is set, re-enables controls. The static instance is set in Awake.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Tutorial : MonoBehaviour {

    public int currentTargetTutoriaLevelIndex = 0;
    public int currentTutorialLevelMessageIndex = 0;
    public List<int> tutorialTargetLevel = new List<int>();
    public List<Transform> tutorialMessageParents = new List<Transform>();


    public GameObject bgMask = null;

    public GameObject currentTutorialMesage;

    public float tutorialDelayShow = 1f;

    public List<Button> nextStepButton = new List<Button>();

    public int sortDirection = 1;
    [SerializeField]
    private bool needToShowControl;
    public bool hasActionFlag = false;
    private static Tutorial _instance = null;
    public static Tutorial GetInstance()
    {
        return _instance;
    }


    void Awake()
    {
        _instance = this;
    }
    public float initSceneDelay = 0f;
    public bool needbeginTutorialShowFlag = false;
    public float needbeginTutorialdelayTimeLeft = 0f;

    public bool inShowingTutorial = false;

    public bool needShowReadyInFinishTutorial = true;


    void Start () {
        // A level absent from tutorialTargetLevel gives -1; then the overlay destroys itself at
        // once, without the get-ready prompt.
        currentTargetTutoriaLevelIndex = GetTargetTutorilLevelIndex(Main.GetSingle().nowlevel);
        
        if (currentTargetTutoriaLevelIndex == -1)
        {
            needShowReadyInFinishTutorial = false;
            FinishTutorial();

        }
        else
        {
            // Controls stay disabled during the wait; initSceneDelay is added only to this first
            // wait and then zeroed.
            needbeginTutorialdelayTimeLeft = tutorialDelayShow+ initSceneDelay ;
            needbeginTutorialShowFlag = true;
            GameRunCtrl.GetSingle().ToggleControlButtonEnable(false);
        }
        initSceneDelay = 0f;
    }
	   

    public int GetTargetTutorilLevelIndex(int levelIndex)
    {
        // IndexOf returns the first match, so a duplicate level number always uses the earlier
        // parent.
        return tutorialTargetLevel.IndexOf(levelIndex);
    }

	void Update () {
	    if(needbeginTutorialShowFlag )
        {
            needbeginTutorialdelayTimeLeft -= Time.deltaTime;
            if(needbeginTutorialdelayTimeLeft<0)
            {
                // BeginTutorial runs once, on the first frame the remaining time drops below zero.
                BeginTutorial();
                needbeginTutorialShowFlag = false;
            }

        }
	}

   
    public bool CheckItemContain(GameObject targetObject) 
    {
        bool result = false;
        // Scans only the children of the current level's parent; a match anywhere sets the result
        // without stopping the loop.
        for (int i = 0; i < tutorialMessageParents[ currentTargetTutoriaLevelIndex].childCount; i++)
        {
            if (tutorialMessageParents[currentTargetTutoriaLevelIndex].GetChild(i).gameObject == targetObject)
            {
                result = true;
            }
        }
        return result;
    }
    [ContextMenu("BeginTutorial")]
    public void BeginTutorial()
    {
        GameRunCtrl.CheckLoading();
        // Starting at -1 lets NextStep advance to child 0 without hiding anything first.
        currentTutorialLevelMessageIndex = -1;
        ResumeTutorial();


    }

    void ResumeTutorial()
    {

        inShowingTutorial = true;
        HideAllMessage();
        // Time scale 0 holds the game while steps show; FinishTutorial puts it back to 1.
        TimeManager.scale = 0;
        gameObject.SetActive(true);
        transform.localScale = Vector3.one;
        // Turned back on here because HideAllMessage above switched the mask off.
        bgMask.SetActive(true);
        NextStep();
    }

    [ContextMenu("FinishTutorial")]
    public void FinishTutorial()
    {
        Debug.Log("FinishTutorial");
        // Destroy takes effect at the end of the frame, so the lines below still run.
        Destroy(gameObject);

        TimeManager.scale = 1;
        if (needShowReadyInFinishTutorial)
        {
            GameRunCtrl.GetSingle().ToggleControlButtonEnable(true);
            GameRunCtrl.GetSingle().ShowGetReady(0.5f);
        }
        else
        {

        }
    }

    public void DelayShowControlColumen()
    {
        needToShowControl = true;
    }

    [ContextMenu("HideAllMessage")]
    public void HideAllMessage()
    {
        for (int i = 0; i < tutorialMessageParents.Count; i++)
        {
            for (int j = 0; j < tutorialMessageParents[i].childCount; j++)
            {
                tutorialMessageParents[i].GetChild(j).gameObject.SetActive(false);
            }
        }
        bgMask.SetActive(false);
    }
    [ContextMenu("ShowAllMessage")]
    public void ShowAllMessage()
    {
        for (int i = 0; i < tutorialMessageParents.Count; i++)
        {
            // Parents are activated only when they have children, and every child is then switched
            // on.
            if (tutorialMessageParents[i].childCount > 0)
            {
                tutorialMessageParents[i].gameObject.SetActive(true);
            }
            for (int j = 0; j < tutorialMessageParents[i].childCount; j++)
            {
                tutorialMessageParents[i].GetChild(j).gameObject.SetActive(true);
            }
        }
        bgMask.SetActive(true);
    }
    [ContextMenu("ShowCurrentTargetLevelIndexMessages")]
    public void ShowCurrentTargetLevelIndexMessages()
    {
        for (int i = 0; i < tutorialMessageParents.Count; i++)
        {
            if (i == currentTargetTutoriaLevelIndex)
            {
                if (tutorialMessageParents[i].childCount > 0)
                {
                    tutorialMessageParents[i].gameObject.SetActive(true);
                }
                for (int j = 0; j < tutorialMessageParents[i].childCount; j++)
                {
                    tutorialMessageParents[i].GetChild(j).gameObject.SetActive(true);
                }
            }

        }
        bgMask.SetActive(true);
    }

    [ContextMenu("ShowNextLevelMessage")]
    public void ShowNextLevelMessage()
    {
        if (tutorialMessageParents.Count > 0)
        {
            HideAllMessage();
            // Cycles through parents, wrapping to 0 after the last: with 3 parents, index 2 goes
            // to 0.
            currentTargetTutoriaLevelIndex = (currentTargetTutoriaLevelIndex + 1) % tutorialMessageParents.Count;
            ShowCurrentTargetLevelIndexMessages();

        }
    }


    public void NextStep()
    {
        if (!inShowingTutorial)
        {
            return;
        }
        
        // The range check skips hiding when the index is still -1 at the first step.
        if (currentTutorialLevelMessageIndex >= 0
            && currentTutorialLevelMessageIndex < tutorialMessageParents[currentTargetTutoriaLevelIndex].childCount)
        {
            tutorialMessageParents[currentTargetTutoriaLevelIndex].GetChild(currentTutorialLevelMessageIndex).gameObject.SetActive(false);
        }
        // Advances while the current child is not the last: with 3 children the index goes -1, 0,
        // 1, 2, and the call after 2 finishes. A parent with no children gives childCount - 1 =
        // -1, which equals the starting index, so the tutorial finishes at once.
        if (currentTutorialLevelMessageIndex != tutorialMessageParents[currentTargetTutoriaLevelIndex].childCount - 1)
        {
            currentTutorialLevelMessageIndex = currentTutorialLevelMessageIndex + 1;
            currentTutorialMesage = tutorialMessageParents[currentTargetTutoriaLevelIndex].GetChild(currentTutorialLevelMessageIndex).gameObject;

            tutorialMessageParents[currentTargetTutoriaLevelIndex].GetChild(currentTutorialLevelMessageIndex).gameObject.SetActive(true);

            

        }
        else
        {
            FinishTutorial();
        }

    }

}
