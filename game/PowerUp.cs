/*
 * Runs timed power-ups as fill bars. A static table of four bars is built once, and each bar's
 * fill time comes from the player's upgrade levels. SetPowerUp toggles a power-up's visual effect
 * and adds its bar to, or removes it from, currentProgressBars. Update advances only the bars in
 * that list each frame, and switches a bar off once its progress reaches its length. ResetPowerUps
 * has to run once the selected character's objects exist, because it fills the effect table that
 * GetEffect reads; the bar slot for a power-up is its id plus one.
 */
using System.Collections.Generic;
using UnityEngine;

internal class PowerUp
{
    /// <summary>
    /// Five slots, but only 0 to 3 are filled; slot 4 stays null, which is why ResetPowerUps checks
    /// for null. Slot n holds the bar whose id is n - 1.
    /// </summary>
    public static PowerUp[] progressBars;
    /// <summary>
    /// SetPowerUp adds a bar here when it marks it active and removes it when it marks it inactive.
    /// </summary>
    public static List<PowerUp> currentProgressBars;
    /// <summary>
    /// Grows from 0 toward length while the bar runs, and is reset to 0 on every SetPowerUp call
    /// for this bar.
    /// </summary>
    private float progress;
    private bool isActive;
    private string filledStyle;
    private string progressStyle;
    /// <summary>
    /// Progress value at which the bar is full and its power-up ends; every bar built here uses
    /// 110.
    /// </summary>
    private float length;
    /// <summary>
    /// Progress added per unit of deltaTime, equal to length / timeLimit, so a bar fills in
    /// timeLimit units.
    /// </summary>
    private float step;   
    private int id;
    /// <summary>
    /// Objects tagged Breath; SetPowerUp and ResetPowerUps look them up again on every use instead
    /// of relying on an earlier lookup.
    /// </summary>
    private static GameObject[] fireParticleSystem;
    /// <summary>
    /// Number of deltaTime units a full bar lasts, set by ResetSteps.
    /// </summary>
    private int timeLimit;
    /// <summary>
    /// Six effect objects, filled by ResetPowerUps: slots 0-2 belong to the normal rig and slots
    /// 3-5 to the JetSki rig.
    /// </summary>
    private static GameObject[] effects;

    public float Length
    {
        get
        {
            return this.length;
        }
    }

    public int TimeLimit
    {
        get
        {
            return this.timeLimit;
        }
    }

    public PowerUp(string filledStyle, string progressStyle, float length, int id)
    {
        this.length = length;
        this.progress = 0.0f;
        this.filledStyle = filledStyle;
        this.progressStyle = progressStyle;
        this.id = id;
    }

    /// <summary>
    /// Runs on first use of PowerUp, so the steps come from the upgrade levels stored at that
    /// moment; later upgrades need another ResetSteps call, as BuyItem makes.
    /// </summary>
    static PowerUp()
    {
        PowerUp.progressBars = new PowerUp[5];
        PowerUp.currentProgressBars = new List<PowerUp>();
        PowerUp.progressBars[0] = new PowerUp("NitroBar_Filled", "NitroBar_Progress", 110f, -1);
        PowerUp.progressBars[1] = new PowerUp("MagnetBar_Filled", "NitroBar_Progress", 110f, 0);
        PowerUp.progressBars[2] = new PowerUp("JumperBar_Filled", "JumperBar_Progress", 110f, 1);
        PowerUp.progressBars[3] = new PowerUp("ShieldBar_Filled", "ShieldBar_Progress", 110f, 2);
        ResetSteps();
    }

    public bool IsActive
    {
        get
        {
            return this.isActive;
        }
        set
        {
            this.isActive = value;
        }
    }

    public float Progress
    {
        get
        {
            return this.progress;
        }
    }

    public string FilledStyle
    {
        get
        {
            return this.filledStyle;
        }
    }

    public string ProgressStyle
    {
        get
        {
            return this.progressStyle;
        }
    }

    public int Id
    {
        get
        {
            return this.id;
        }
    }

    public void ClearProgress()
    {
        this.progress = 0.0f;
    }

    /// <summary>
    /// Despite its name, this moves progress back by 30% of length and floors it at 0, which
    /// lengthens the time left. With length 110 it subtracts 33, so progress 50 becomes 17 and
    /// progress 20 becomes 0.
    /// </summary>
    public void IncProgress()
    {
        this.progress -= 0.3f * this.length;
        if (this.progress >= 0f)
            return;
        this.progress = 0.0f;
    }

    /// <summary>
    /// Walks the list from the end because SetPowerUp(id, false) removes the current entry, and
    /// going backwards keeps the indices still to be visited valid.
    /// </summary>
    public static void Update(float deltaTime)
    {
        for (int index = PowerUp.currentProgressBars.Count - 1; index >= 0; --index)
        {
            // While the id -1 bar in slot 0 is inactive, the other running bars advance, but the
            // id 0 bar pauses whenever ObstacleManager.policeModeActivated is set.
            if (!PowerUp.progressBars[0].IsActive)
            {
                if (PowerUp.currentProgressBars[index].Id != 0)
                {
                    // Example: MagnetLevel 2 gives the id 0 bar a timeLimit of 35 and a step of
                    // 110/35, about 3.14 per unit, so it ends after about 35 units; the first
                    // frame that finds progress at or above 110 calls SetPowerUp to stop it.
                    if (PowerUp.currentProgressBars[index].Progress < PowerUp.currentProgressBars[index].length)
                        PowerUp.currentProgressBars[index].progress += PowerUp.currentProgressBars[index].step * deltaTime;
                    else
                        PowerUp.SetPowerUp(PowerUp.currentProgressBars[index].id, false);
                }
                else if (PowerUp.currentProgressBars[index].Id == 0 && !ObstacleManager.policeModeActivated)
                {
                    if (PowerUp.currentProgressBars[index].Progress < PowerUp.currentProgressBars[index].length)
                        PowerUp.currentProgressBars[index].progress += PowerUp.currentProgressBars[index].step * deltaTime;
                    else
                        PowerUp.SetPowerUp(PowerUp.currentProgressBars[index].id, false);
                }
            }
            else if (PowerUp.progressBars[0].IsActive && PowerUp.currentProgressBars[index].Id == -1)
            {
                // While the id -1 bar is active, only that bar advances, and every other running
                // bar is frozen until it ends.
                if (PowerUp.currentProgressBars[index].Progress < PowerUp.currentProgressBars[index].length)
                    PowerUp.currentProgressBars[index].progress += PowerUp.currentProgressBars[index].step * deltaTime;
                else
                    PowerUp.SetPowerUp(PowerUp.currentProgressBars[index].id, false);
            }
        }
    }

    /// <summary>
    /// Takes ids -1 to 2, the ids of the four bars. The visual switch runs before the bookkeeping,
    /// so effects are toggled even when the bar is already in the requested state.
    /// </summary>
    public static void SetPowerUp(int id, bool show)
    {
        switch (id)
        {
            case -1:
                if (show)
                {
                    // Plays the particle system on each object tagged Breath; each found object is
                    // expected to carry a ParticleSystem component.
                    fireParticleSystem = GameObject.FindGameObjectsWithTag("Breath");
                    foreach (GameObject breath in fireParticleSystem)
                    {
                        ParticleSystem part = breath.GetComponent<ParticleSystem>();
                        part.Play();
                    }
                }
                else
                {
                    fireParticleSystem = GameObject.FindGameObjectsWithTag("Breath");
                    foreach (GameObject breath in fireParticleSystem)
                    {
                        ParticleSystem part = breath.GetComponent<ParticleSystem>();
                        part.Stop();
                    }
                }

                GameFastModeTrigger.TriggerFastMode(show);
                break;
            case 0:
            case 1:
            case 2:
                // Ids 0 to 2 go through GetEffect, which picks the JetSki copy in water mode, so
                // ResetPowerUps must already have filled effects.
                PowerUp.GetEffect(id).SetActiveRecursively(show);
                break;
        }

        // Progress is cleared before the active check, so showing a bar that is already running
        // restarts its full duration without adding it to the list a second time.
        PowerUp.progressBars[id + 1].ClearProgress();
        if (show)
        {
            if (PowerUp.progressBars[id + 1].IsActive)
                return;
            PowerUp.progressBars[id + 1].IsActive = true;
            PowerUp.currentProgressBars.Add(PowerUp.progressBars[id + 1]);
        }
        else
        {
            // Hiding an inactive bar stops here, so the camera event and the powerUpMode reset
            // below run once per activation.
            if (!PowerUp.progressBars[id + 1].IsActive)
                return;
            PowerUp.progressBars[id + 1].IsActive = false;
            switch (id)
            {
                case -1:
                    ObstacleManager.powerUpMode = false;
                    break;
                case 1:
                    // When the id 1 bar ends, the camera goes to the WaterRoad view in water mode
                    // and to the Normal view otherwise.
                    if (!Character.waterChMode)
                    {
                        CameraEvents.TriggerEvent(CameraEvents.eCameraEvents.Normal);
                        break;
                    }
                    else
                    {
                        CameraEvents.TriggerEvent(CameraEvents.eCameraEvents.WaterRoad);
                        break;
                    }
            }
            PowerUp.currentProgressBars.Remove(PowerUp.progressBars[id + 1]);
            // powerUpMode is cleared whenever any bar ends, not only the id -1 bar.
            ObstacleManager.powerUpMode = false;
        }
    }

    /// <summary>
    /// Returns null for id -1, which has no effect object. Ids 0-2 map to slots 0-2, or to slots
    /// 3-5 when Character.waterChMode is set; for example, id 1 in water mode gives slot 4.
    /// </summary>
    public static GameObject GetEffect(int id)
    {
        if (id == -1)
            return null;
        if (Character.waterChMode)
            return effects[id + 3];
        return effects[id];
    }


    /// <summary>
    /// Call this after the selected character's rig is in the scene: it stops every bar and
    /// rebuilds the effect table by path from CharacterChanger.GetSelectedPlayerName.
    /// </summary>
    public static void ResetPowerUps()
    {
        PowerUp.currentProgressBars.Clear();
        foreach (PowerUp progressBar in PowerUp.progressBars)
        {
            if (progressBar != null)
            {
                progressBar.isActive = false;
                progressBar.ClearProgress();
            }
        }

        effects = new GameObject[6];
        effects[0] = GameObject.Find("PaajiWithScooter/" + CharacterChanger.GetSelectedPlayerName() + "/RotateEffects/Magnet3DEffect");
        effects[1] = GameObject.Find("PaajiWithScooter/" + CharacterChanger.GetSelectedPlayerName() + "/RotateEffects/Shockers3Deffect");
        effects[2] = GameObject.Find("PaajiWithScooter/" + CharacterChanger.GetSelectedPlayerName() + "/RotateEffects/Shield3Deffect");
        // The JetSki paths append JetSki directly to the player name with no slash, so the rig is
        // found as one object whose name is the player name followed by JetSki.
        effects[3] = GameObject.Find("PaajiWithScooter/" + CharacterChanger.GetSelectedPlayerName() + "JetSki/RotateEffects/Magnet3DEffect");
        effects[4] = GameObject.Find("PaajiWithScooter/" + CharacterChanger.GetSelectedPlayerName() + "JetSki/RotateEffects/Shockers3Deffect");
        effects[5] = GameObject.Find("PaajiWithScooter/" + CharacterChanger.GetSelectedPlayerName() + "JetSki/RotateEffects/Shield3Deffect");


        // Hides all six effects at start; every Find above must have returned an object for this
        // loop to complete.
        for (int i = 0; i < 6; ++i)
        {
            effects[i].SetActiveRecursively(false);
        }

        fireParticleSystem = GameObject.FindGameObjectsWithTag("Breath");
        foreach(GameObject breath in fireParticleSystem)
        {
            ParticleSystem part = breath.GetComponent<ParticleSystem>();
            part.Stop();
        }
    }

    /// <summary>
    /// Each upgrade level adds 5 to a base of 25, so level 0 gives 25 and level 5 gives 50, while
    /// the id 2 bar in slot 3 always lasts 30. Changing a step also changes the fill speed of a bar
    /// that is already running.
    /// </summary>
    public static void ResetSteps()
    {
        progressBars[0].timeLimit = 25 + PlayerDataFile.NitroLevel * 5;
        progressBars[0].step = progressBars[0].length / progressBars[0].timeLimit;

        progressBars[1].timeLimit = 25 + PlayerDataFile.MagnetLevel * 5;
        progressBars[1].step = progressBars[1].length / progressBars[1].timeLimit;

        progressBars[2].timeLimit = 25 + PlayerDataFile.ShockerLevel * 5;
        progressBars[2].step = progressBars[2].length / progressBars[2].timeLimit;

        progressBars[3].timeLimit = 30;
        progressBars[3].step = progressBars[3].length / progressBars[3].timeLimit;
    }
}
