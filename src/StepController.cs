/*
 * Steps a user through numbered instructions. Each step loops one time segment of a single
 * animation clip on TargetGameObject and pauses between loops. Step texts come from the XML in
 * InstructionAsset, stored by their index attribute, and are shown in the GUI header. GUI toggle
 * changes set the step, reset the loop timers and swap the step's sound, while next and previous
 * clicks only ask the GUI to activate the neighbouring toggle. Tracking events restart the clip if
 * it has stopped, and zoom gestures rescale ScaleContainer.
 */
using Vuforia;
using UnityEngine;
using System;
using System.Xml;

public class StepController : MonoBehaviour
{
    public GameObject TargetGameObject;
    /// <summary>
    /// One (start, end) clip-time pair per step, indexed by currentStep, so it needs at least
    /// MaxStepCount entries.
    /// </summary>
    public Vector2[] AnimationsPeriods;
    public TextAsset InstructionAsset;

    public SubscriebableEventHandler EventHandler;
    public GestureHandler GHandler;

    public GameObject ScaleContainer;
    public float AnimationSpeed = 0.5f;
    public int MaxStepCount = 6;

    int currentStep;
    string[] steps;
    GUIManager gm;
    float currentPlayingTime;
    bool isWaiting;
    float waitingTime;
    string currentAnim = "Base";
    AudioSource currentAudioSource;
    Action<TrackableBehaviour> onTrackingFound;
    Action<float> onZoom;
    
    void OnEnable()
    {
        // The lambdas are kept in fields so OnDisable can unsubscribe the same delegate instances.
        EventHandler.OnTrackingFound += onTrackingFound = (tb) => {
            if(!TargetGameObject.animation.IsPlaying(currentAnim))
            {
                TargetGameObject.animation.Play(currentAnim);
                TargetGameObject.animation[currentAnim].speed = AnimationSpeed;
            }
        };
        
        GHandler.OnZoom += onZoom = (zoom) => {
            // The scale compounds per event: a zoom of 0.1 makes the container 10% larger than its
            // current size, and a negative zoom shrinks it.
            ScaleContainer.transform.localScale = ScaleContainer.transform.localScale * (1 + zoom);
        };
    }
    
    void OnDisable()
    {
        EventHandler.OnTrackingFound -= onTrackingFound;
        GHandler.OnZoom -= onZoom;
    }
    
    void Start()
    {
        ParseInstruction();
        
        gm = GUIManager.Instance;
        gm.onNextClick += OnNextClick;
        gm.onPreviousClick += OnPreviousClick;
        gm.onToggleChange += OnToggleChange;
        gm.HeaderLabel.text = steps[currentStep];
        TargetGameObject.animation[currentAnim].speed = AnimationSpeed;
    }
    
    void OnToggleChange(int i)
    {
        currentStep = i;
        currentPlayingTime = 0;
        
        gm.StepCountLabel.text = (currentStep + 1).ToString();
        gm.HeaderLabel.text = steps[currentStep];
        
        if(isWaiting)
        {
            isWaiting = false;
            TargetGameObject.animation[currentAnim].speed = AnimationSpeed;
            currentPlayingTime = 0;
            waitingTime = 0;
        }
        
        // Next is disabled only on the last step (index MaxStepCount - 1), and Previous only on
        // step 0.
        gm.NextButtonDisabler.Enable = !(currentStep == MaxStepCount - 1);
        gm.PreviousButtonDisabler.Enable = !(currentStep == 0);
        
        // UIToggle.current is the toggle that raised this change. Stopping the previous source
        // first keeps only one step sound playing.
        UIPlaySound playSoundComponent = UIToggle.current.GetComponent<UIPlaySound>();
        if(playSoundComponent != null)
        {
            if(currentAudioSource != null)
            {
                currentAudioSource.Stop();
            }
            
            currentAudioSource = playSoundComponent.Play();
        }
    }

    void OnPreviousClick()
    {
        if(currentStep-1 >= 0)
        {
            gm.ActivateToggle(currentStep-1);
        }
    }

    void OnNextClick()
    {
        if(currentStep+1 < MaxStepCount)
        {
            gm.ActivateToggle(currentStep+1);
        }
    }
    
    /// <summary>
    /// Loops the segment [x, y] of the current step. currentPlayingTime advances at the clip's own
    /// speed, so leaving past y after at least y - x of play counts as a full pass. The clip then
    /// freezes for just over one second and restarts at x. Leaving early or before x snaps straight
    /// back to x. For example, with period (2, 5) and speed 0.5, the pass from 2 to 5 takes 6
    /// seconds and currentPlayingTime reaches about 3.
    /// </summary>
    void Update()
    {
        Vector2 period = AnimationsPeriods[currentStep];
        {
            if(isWaiting)
            {
                if(waitingTime > 1)
                {
                    isWaiting = false;
                    TargetGameObject.animation[currentAnim].speed = AnimationSpeed;
                    TargetGameObject.animation[currentAnim].time = period.x;
                    currentPlayingTime = 0;
                    waitingTime = 0;
                    // Returning skips the bounds check for this frame, so the clip starts again
                    // from x.
                    return;
                }
                else 
                {
                    waitingTime += Time.deltaTime;
                }
            }
            
            currentPlayingTime += Time.deltaTime * AnimationSpeed;
            if(TargetGameObject.animation[currentAnim].time < period.x || 
                TargetGameObject.animation[currentAnim].time > period.y)
            {
                if(TargetGameObject.animation[currentAnim].time > period.y)
                {
                    if(currentPlayingTime > (period.y - period.x))
                    {
                        TargetGameObject.animation[currentAnim].speed = 0;
                        isWaiting = true;
                    }
                    else
                    {
                        TargetGameObject.animation[currentAnim].time = period.x;
                        currentPlayingTime = 0;
                    }
                }
                else
                {
                    TargetGameObject.animation[currentAnim].time = period.x;
                    currentPlayingTime = 0;
                }
            }
        }
    }

    void ParseInstruction()
    {
        XmlDocument xml = new XmlDocument();
        // A null resolver stops the document from loading external resources while parsing.
        xml.XmlResolver = null;
        xml.LoadXml(InstructionAsset.text);
        XmlNodeList stepNodes = xml.SelectNodes("//step");
        // Each index attribute must be an integer from 0 to the node count minus 1, or the
        // assignment throws. A duplicate index overwrites an earlier entry and leaves another slot
        // null.
        steps = new string[stepNodes.Count];
        foreach(XmlNode step in stepNodes)
        {
            string stepString = step.FirstChild.Value;
            string stepIndex = step.Attributes["index"].Value;
            int index = int.Parse(stepIndex);
            steps[index] = stepString;
        }
    }
}
