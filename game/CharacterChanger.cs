/*
 * Swaps the player's visible models under the "PaajiWithScooter" root, keeping one road model and
 * one water model for the selected index and rewiring the Character component to them. All state
 * is static, so Start must run first to find the root and record index 0's models as current.
 * SelectNewCharacter then loads the chosen prefabs from Resources, and PrepareNewCharacter parents
 * them, destroys the old pair and updates the Character fields. Update also times the two-second
 * sparkle started by ActivateEffect.
 */
using UnityEngine;

public class CharacterChanger : MonoBehaviour
{
    static GameObject character;
    static Character script;

    static GameObject oldRoadCharacter;
    static GameObject oldWaterCharacter;

    static GameObject notDestructible;

    static int currentPlayerIndex;


    //Sparkling Effect Code
    static bool isParticleActivated;
    static float particleTime;
	//End

    void Start()
    {
        // Instantiated only on Android, and only while the static reference is still null.
        if (notDestructible == null && Application.platform == RuntimePlatform.Android)
        {
            notDestructible = Instantiate(Resources.Load("NotDestructible")) as GameObject;
        }

        character = GameObject.Find("PaajiWithScooter");
        script = character.GetComponent<Character>();

        // Road mode must be set before the names below are built, since GetPlayerName returns
        // JetSki names in water mode.
        Character.waterChMode = false;
        Character.roadChMode = true;

        // Index 0 maps to "Chopper", so the children looked up are "PaajiWithScooter/Chopper" and
        // "PaajiWithScooter/ChopperJetSki".
        currentPlayerIndex = 0;
        oldRoadCharacter = GameObject.Find("PaajiWithScooter/" + GetSelectedPlayerName());
        oldWaterCharacter = GameObject.Find("PaajiWithScooter/" + GetSelectedPlayerName() + "JetSki");

        //Sparkling Effect Code
        isParticleActivated = false;
        //End

        PowerUp.ResetPowerUps();
        // A saved selection of 0 equals the index just set and loads nothing; any other index
        // replaces both models.
        SelectNewCharacter(PlayerDataFile.SelectedBiker);
    }

    public static void SelectNewCharacter(int id)
    {
        // Selecting the current index changes nothing, so the same prefabs are not loaded again.
        if (currentPlayerIndex != id)
        {
            currentPlayerIndex = id;
            PlayerDataFile.SelectedBiker = id;
            GameObject newRoadCharacter = Instantiate(Resources.Load("Characters/" + GetSelectedPlayerName())) as GameObject;
            // Renaming removes the "(Clone)" suffix Unity adds, so lookups by plain name find
            // these objects.
            newRoadCharacter.name = GetSelectedPlayerName();

            GameObject newWaterCharacter = Instantiate(Resources.Load("Characters/" + GetSelectedPlayerName() + "JetSki")) as GameObject;
            newWaterCharacter.name = GetSelectedPlayerName() + "JetSki";

            PrepareNewCharacter(newRoadCharacter, newWaterCharacter);
        }
    }

    public static void ActivateEffect(bool emit)
    {
        // Tray entries are numbered from 1: index 2 gives "RotationTray/3_Mario/SparklingEffect".
        // If that object is absent, the next line throws.
        GameObject particle = GameObject.Find("RotationTray/"+ (currentPlayerIndex+1) +"_" + GetSelectedPlayerName() + "/SparklingEffect");
        ParticleEmitter[] emitters = particle.GetComponentsInChildren<ParticleEmitter>();
        foreach(ParticleEmitter emitter in emitters)
        {
            emitter.emit = emit;
            // The flag and the two-second timer are set inside the loop, so with no emitters they
            // stay unchanged.
            isParticleActivated = emit;
            particleTime = 2.0f;
        }
    }

    void Update()
    {
        if (isParticleActivated == true)
        {
            // Counts down by frame time, then turns emission off; ActivateEffect(false) clears the
            // flag and ends the countdown.
            if (particleTime > 0f)
                particleTime -= Time.deltaTime;
            else
                ActivateEffect(false);
        }
    }

    public static string GetPlayerName(int index)
    {
        switch (index)
        {
            case 0:
                // Each case returns the JetSki variant while Character.waterChMode is true.
                return Character.waterChMode ? "ChopperJetSki" : "Chopper";
            case 1:
                return Character.waterChMode ? "BellaJetSki" : "Bella";
            case 2:
                return Character.waterChMode ? "MarioJetSki" : "Mario";
            case 3:
                return Character.waterChMode ? "JackJetSki" : "Jack";
            case 4:
                return Character.waterChMode ? "HippieJetSki" : "Hippie";
            case 5:
                return Character.waterChMode ? "JuliaJetSki" : "Julia";
            case 6:
                return Character.waterChMode ? "LittleGirlsJetSki" : "LittleGirls";
            case 7:
                return Character.waterChMode ? "SportyJetSki" : "Sporty";

        }

        // Any index outside 0 to 7 yields null.
        return null;
    }

    public static string GetSelectedPlayerName()
    {
        return GetPlayerName(currentPlayerIndex);
    }

    public static bool IsPlayerSelected(int index)
    {
        return currentPlayerIndex == index;
    }

    static void PrepareNewCharacter(GameObject newRoadCharacter, GameObject newWaterCharacter)
    {
        // Both new models take the root's position and become its children, so they move with it.
        newRoadCharacter.transform.position = character.transform.position;
        newRoadCharacter.transform.parent = character.transform;

        newWaterCharacter.transform.position = character.transform.position;
        newWaterCharacter.transform.parent = character.transform;


        // Each old model is destroyed only after its replacement is stored, so the statics keep
        // pointing at live objects.
        GameObject temp = oldRoadCharacter;
        oldRoadCharacter = newRoadCharacter;
        Destroy(temp);

        temp = oldWaterCharacter;
        oldWaterCharacter = newWaterCharacter;
        Destroy(temp);


        // The road model is the active one, so the generic collider, rigidbody and animation
        // fields point at it as well as the road fields.
        script.collider = FindingComponent(newRoadCharacter, "Collider");
        script.character = newRoadCharacter;
        script.rigid = newRoadCharacter.rigidbody;
        script.anim = newRoadCharacter.GetComponent<Animation>();

        script.roadCharacter = newRoadCharacter;
        script.roadCollider = script.collider;
        script.roadRigid = newRoadCharacter.rigidbody;
        script.roadRotatingEffect = FindingComponent(newRoadCharacter,"RotateEffects");
        

        script.waterCharacter = newWaterCharacter;
        script.waterCollider = FindingComponent(newWaterCharacter, "Collider");
        script.waterRigid = newWaterCharacter.rigidbody;
        script.waterRotatingEffect = FindingComponent(newWaterCharacter, "RotateEffects");
        script.waterWave = FindingComponent(newWaterCharacter, "waterWaveParent");

        PowerUp.ResetPowerUps();
        // The water model starts inactive, so the road model is the one shown after a swap.
        newWaterCharacter.SetActiveRecursively(false);
    }

    static GameObject FindingComponent(GameObject obj, string component)
    {
        // The search includes obj itself and, by default, only active children; the first name
        // match wins, else null.
        Transform[] children = obj.GetComponentsInChildren<Transform>();
        foreach (Transform t in children)
        {
            if (t.name == component)
            {
                return t.gameObject;
            }
        }

        return null;
    }
}
