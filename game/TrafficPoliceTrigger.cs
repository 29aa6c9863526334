/*
 * Controls the traffic police figure: the tap event plays its stopping clip and the menu event
 * plays its idle clip. When an object named Collider enters its trigger, the figure plays the
 * falling clip. Once that clip has stopped and more than one further second has passed, it fires
 * the game start and normal camera events and destroys itself.
 */
using UnityEngine;

public class TrafficPoliceTrigger : MonoBehaviour
{
    bool isFallingPlaying;
    float startingTime;
    void Awake()
    {
        GameEvents.RegisterEvent(GameEvents.eGameEvents.GameTapped, new GameEvents.EventHandler(GameTappedActivated));
        GameEvents.RegisterEvent(GameEvents.eGameEvents.GameMenu, new GameEvents.EventHandler(GameMenuActivated));
    }
    // Use this for initialization
    void Start()
    {
    }
    void GameTappedActivated()
    {
        this.animation.Play("stoping");
    }
    public void GameMenuActivated()
    {
        this.animation.Play("idle");
    }

    void OnDestroy()
    {
        GameEvents.DeRegisterEvent(GameEvents.eGameEvents.GameMenu, new GameEvents.EventHandler(GameMenuActivated));
        GameEvents.DeRegisterEvent(GameEvents.eGameEvents.GameTapped, new GameEvents.EventHandler(GameTappedActivated));
    }
    // Update is called once per frame
    void Update()
    {
        // This check runs before the increment below, so the events fire on the frame after the
        // post-fall time passes 1 s.
        if (isFallingPlaying && startingTime > 1f)
        {
            GameEvents.TriggerEvent(GameEvents.eGameEvents.GameStart);
            CameraEvents.TriggerEvent(CameraEvents.eCameraEvents.Normal);
            isFallingPlaying = false;
            Destroy(gameObject);
        }
        // Time accumulates only after the falling clip has stopped playing.
        if (isFallingPlaying && this.animation.IsPlaying("falling") == false)
            startingTime += Time.deltaTime;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.name == "Collider")
        {
            this.animation.Play("falling");
            isFallingPlaying = true;
        }
    }
}
