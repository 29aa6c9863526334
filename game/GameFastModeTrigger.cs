/*
 * Each entry of an object named Collider flips between fast and normal mode. Fast mode fires the
 * FastMode camera event, sets the road speed to 95 and swaps touch input for tilt input. Normal
 * mode restores the camera event and road speed, turns touch back on and assigns the character an
 * area and a pending lane input.
 */
using UnityEngine;

public class GameFastModeTrigger : MonoBehaviour
{
    /// <summary>
    /// Per-instance toggle, so each trigger keeps its own state; calling the static TriggerFastMode
    /// directly does not change it.
    /// </summary>
    private bool isFastMode;

    void OnTriggerEnter(Collider other)
    {
        if (other.name == "Collider")
        {
            if (!isFastMode)
            {
                TriggerFastMode(true);
                isFastMode = true;
            }
            else
            {
                TriggerFastMode(false);
                isFastMode = false;
            }
        }
    }

    public static void TriggerFastMode(bool isFastMode)
    {
        if (isFastMode)
        {
            CameraEvents.TriggerEvent(CameraEvents.eCameraEvents.FastMode);
            RoadPanning.speedFactor = 95f;

            Inputprocessor.gameTiltingInput = true;
            Inputprocessor.gameTouchInput = false;
        }
        else
        {
            // Requires an object named PaajiWithScooter that carries a Character component.
            GameObject character = GameObject.Find("PaajiWithScooter");
            Character characterScript = character.GetComponent<Character>();

            if (Character.waterChMode)
            {
                CameraEvents.TriggerEvent(CameraEvents.eCameraEvents.WaterRoad);
            }
            else
            {
                CameraEvents.TriggerEvent(CameraEvents.eCameraEvents.Normal);
            }
            
            // Normal speed comes from ObstacleManager.Speed rather than a fixed value.
            RoadPanning.speedFactor = ObstacleManager.Speed;

            Inputprocessor.gameTiltingInput = false;
            Inputprocessor.gameTouchInput = true;
            characterScript.anim.CrossFade("idle");

            // Chosen from the x position: x = -2 gives Mid with input 1, x = -0.5 gives Left with
            // input 2, x = 0.5 gives Right with input 1, x = 2 gives Mid with input 2; exactly
            // -1.1 and 1.1 fall in the middle band.
            if (character.transform.position.x < -1.1f)
            {
                characterScript.characterArea = Enumerations.Area.Mid;
                Character.input = 1;
                Character.setArea = true;
            }
            else if ((character.transform.position.x >= -1.1f) && (character.transform.position.x <= 1.1f))
            {
                if (character.transform.position.x <= 0.0f)
                {
                    characterScript.characterArea = Enumerations.Area.Left;
                    Character.input = 2;
                    Character.setArea = true;
                }
                else
                {
                    characterScript.characterArea = Enumerations.Area.Right;
                    Character.input = 1;
                    Character.setArea = true;
                }
            }
            else if (character.transform.position.x > 1.1f)
            {
                characterScript.characterArea = Enumerations.Area.Mid;
                Character.input = 2;
                Character.setArea = true;
            }
        }
    }
}
