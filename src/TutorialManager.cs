/*
 * Runs a step-by-step tutorial. After delay seconds a text panel appears, and an arrow follows
 * after arrowDelay seconds. While the panel shows, every Selectable outside the step's onlyActive
 * object and the tutorial's own UI is disabled, and the panel takes the step's rect. A step ends
 * when nextStep is called, or on its own when its wait condition holds. The finished flag is
 * saved, and other classes read it through isFinish.
 */
using UnityEngine;

using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// One tutorial step. waitMode selects the exit: 0 waits for nextStep, 1 for waitActive active or
/// waitDisable inactive, 2 for castle waitCastle being available, 3 for item waitItem having a
/// count above 0, and 4 for a selection in the manager.
/// </summary>
[System.Serializable]
public class Step{
	public TextLang text;
	[Space]
	public GameObject waitActive;
	public GameObject waitDisable;
	public string waitCastle;
	public string waitItem;
	public int waitMode;
	[Space]
	public bool stopBattle;
	[Space]
	public GameObject arrow;
	[Space]
	public GameObject onlyActive;
    /// <summary>
    /// -1 keeps the whole onlyActive object clickable. Any other value keeps only that child.
    /// </summary>
    public int onlyActiveChild = -1;
    [Space]
    public RectTransform rect;
}

public class TutorialManager : SaveLoad {
	public Manager manager;
	public Step[] steps;

	public GameObject screen;
	public Text text;
	public GameObject nextButton;
    public GameObject background;

    public float delay;
    public float arrowDelay;

    /// <summary>
    /// Shared instance behind isFinish and getStep.
    /// </summary>
    private static TutorialManager t;

	private bool finished = false;
	private int actual = 0;

	private Vector3 startPos;
	private Vector2 startSize;

    private float time = 0;
    private float at = 0;

    private bool loaded = false;

    /// <summary>
    /// Buttons disabled for the current step, re-enabled when the next panel appears or the
    /// tutorial ends.
    /// </summary>
    private List<Selectable> buttons = new List<Selectable>();

    private void Awake()
    {
        t = this;

        // tutorialOff marks the tutorial done before the check below.
        if (Globals.get().tutorialOff)
        {
            SecurePrefs.instance.set("Tutorial", 1);
        }

        // Unless the tutorial is marked done, every PlayerPrefs key is deleted at startup.
        if (SecurePrefs.instance.getInt("Tutorial", 0) != 1)
        {
            PlayerPrefs.DeleteAll();
        }
    }

    public override void Start()
	{
        base.Start();

		startPos = screen.transform.position;

        RectTransform rect = screen.GetComponent<RectTransform>();
        startSize = rect.sizeDelta;
    }

    public override void Update()
    {
        base.Update();

        // Nothing in the tutorial moves while MultiplayerSocial.instance.isView() is true.
        if (MultiplayerSocial.instance.isView())
        {
            return;
        }

        if (finished) {
            // After the tutorial ends, the buttons still disabled are re-enabled once and the list
            // is cleared.
            foreach(Selectable s in buttons)
            {
                if (s != null)
                {
                    s.interactable = true;
                }
            }
            buttons.Clear();

            return;
        }

		// Running past the last step ends the tutorial.
		if (actual >= steps.Length) { 
			finished = true;
            this.hide();
            return;
        }

        if (!screen.activeSelf)
        {
            if (!finished)
            {
                // The hidden panel waits delay unscaled seconds, then appears with a fresh arrow
                // timer. Buttons are re-enabled so the step rebuilds its own list.
                time += Time.unscaledDeltaTime;
                if (time > delay && actual < steps.Length)
                {
                    screen.SetActive(true);
                    at = 0;

                    foreach (Selectable s in buttons)
                    {
                        if (s != null)
                        {
                            s.interactable = true;
                        }
                    }
                    buttons.Clear();
                }
            }
            return;
        }

		Step step = steps[actual];

        text.text = step.text.get ();
		
        at += Time.unscaledDeltaTime;
        if(at > arrowDelay && step.arrow != null && !step.arrow.activeSelf)
        {
            step.arrow.SetActive(true);
        }

        // The list is rebuilt only when empty, so the set of disabled buttons is taken on the
        // first frame a panel shows.
        if(buttons.Count == 0)
        {
            Selectable[] allButtons = FindObjectsOfType<Selectable>();
            GameObject active = step.onlyActive;
            if(step.onlyActiveChild != -1)
            {
                active = step.onlyActive.transform.GetChild(step.onlyActiveChild).gameObject;
            }
            foreach (Selectable s in allButtons)
            {
                // Skips buttons under the allowed object and those inside the tutorial's own
                // hierarchy.
                if ((active != null && s.gameObject.transform.IsChildOf(active.transform)) || s.GetComponentInParent<TutorialManager>() != null)
                {
                    continue;
                }
                s.interactable = false;
                buttons.Add(s);
            }
        }
        RectTransform screenRect = screen.GetComponent<RectTransform>();
        if (step.rect == null)
        {
            // With no rect, the panel is moved far off-screen at zero size.
            screenRect.anchoredPosition = Vector2.one * 9999;
            screenRect.sizeDelta = Vector2.zero;
        }
        else
        {
            screenRect.anchoredPosition = step.rect.anchoredPosition;
            screenRect.anchorMin = step.rect.anchorMin;
            screenRect.anchorMax = step.rect.anchorMax;
            screenRect.sizeDelta = step.rect.sizeDelta;
        }

        // Mode 0 shows the next button and background and waits for nextStep. Other modes check
        // their condition every frame.
        if (step.waitMode == 0)
        {
            nextButton.SetActive(true);
            background.SetActive(true);
        } else if (this.valid(step))
        {
            this.nextStep();
        }
    }

	private bool valid(Step s)
    {
        if (s.waitMode == 1)
        {
            if (s.waitActive != null && s.waitActive.activeInHierarchy)
            {
                return true;
            }

            if (s.waitDisable != null && !s.waitDisable.activeInHierarchy)
            {
                return true;
            }
        } else if (s.waitMode == 2)
        {
            if (CastleAttrs.get(s.waitCastle).avalible)
            {
                return true;
            }
        } else if (s.waitMode == 3)
        {
            if (ItemsAttrs.get(s.waitItem).count > 0)
            {
                return true;
            }
        } else if (s.waitMode == 4)
        {
            if (manager.getSelect() != null)
            {
                return true;
            }
        }

		return false;
	}

	/// <summary>
	/// Resetting time makes the next step wait the full delay before its panel appears.
	/// </summary>
	public void nextStep(){
        this.hide();
        actual++;
        time = 0;
	}

    private void hide()
    {
        screen.SetActive(false);
        nextButton.SetActive(false);
        background.SetActive(false);

        foreach(Step s in steps)
        {
            if(s.arrow != null && s.arrow.activeSelf)
            {
                s.arrow.SetActive(false);
            }
        }
    }

    public override void save()
    {
        // Skipped until load has run, so an unloaded false doesn't overwrite a stored finish.
        if (!loaded)
        {
            return;
        }

        SecurePrefs.instance.set("Tutorial", finished ? 1 : 0);
    }

    public override void load()
    {
        finished = SecurePrefs.instance.getInt("Tutorial", 0) == 1;
        loaded = true;
    }

    public static bool isFinish()
    {
        return t.finished;
    }

    public static Step getStep()
    {
        // Returns null once the tutorial is finished or out of steps.
        if (t.finished || t.actual >= t.steps.Length)
        {
            return null;
        }

        return t.steps[t.actual];
    }

    //Botões
    void Yes()
    {
		// Ends the whole tutorial at once.
		finished = true;
        this.hide();
	}

	void No(){
		
	}
}
