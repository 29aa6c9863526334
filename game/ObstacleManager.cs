/*
 * Builds a queue of obstacle rows for a three-lane road, then places pooled objects from that
 * queue along the z axis ahead of a given object. Each Patterns row names what goes in its Left,
 * Center and Right lane, and carries spacing, vehicle speeds and an optional road type.
 * GeneratePatternThroughTime picks builders from RoadPanning.time and the mode flags and appends
 * rows to the static patternList. FindObstaclePatternPosition takes rows from the front, fetches
 * objects by name from ObstaclePooling and positions them, and it calls generation itself when the
 * queue runs dry. Police mode, water-road mode and the transition flags are static and shared, and
 * GetRoadType reads and clears them while naming the next road piece; Start must run first to find
 * the helper managers and reset every static.
 */
using UnityEngine;
using System.Collections.Generic;
public class ObstacleManager : MonoBehaviour
{
    /// <summary>
    /// Shared row queue. Index 0 is the next row to place and is removed as it is used. Being
    /// static it keeps its contents between loads, so Start clears it. ActivePoliceMode,
    /// GetRoadType, the power-up branch and band changes also clear it, dropping rows already
    /// queued.
    /// </summary>
    public static List<Patterns> patternList = new List<Patterns>();
    /// <summary>
    /// Extra z gap added after every placed row, on top of that row's own Distance. Start sets it
    /// to 40.
    /// </summary>
    public float distanceBetweenObstacles;
    /// <summary>
    /// Z position for the next row. x and y are always written as 0 and only z is read.
    /// </summary>
    public Vector3 startPoint;
    /// <summary>
    /// Start resets this to zero along with count, and this class does not otherwise change either
    /// one.
    /// </summary>
    public static int Obstacle_Count;
    public static int count;
    private static float speed;
    /// <summary>
    /// The setter also copies the value into RoadPanning.speedFactor, so the two stay equal as long
    /// as speed changes go through this property. The band code in GeneratePatternThroughTime sets
    /// it to 40 through 60.
    /// </summary>
    public static float Speed
    {
        get { return speed; }
        set
        {
            speed = value;
            RoadPanning.speedFactor = value;
        }
    }

    /// <summary>
    /// Holder object of the most recently placed row, from either the normal path or the
    /// police-zone path.
    /// </summary>
    public GameObject lastPatternPosition;
    /// <summary>
    /// Last row placed by the normal path. The police-zone path leaves it unchanged.
    /// </summary>
    public Patterns previousPattern;
    private ObstaclePooling obstaclePoolingScript;
    /// <summary>
    /// patternCount counts the rows handed to GetPowerUp and sets the spacing of power-ups.
    /// coinLaneCount and SBCount are only reset, in Start.
    /// </summary>
    private static int coinLaneCount, SBCount, patternCount;
    /// <summary>
    /// Band tracking for GeneratePatternThroughTime: when the two differ, the queue is cleared and
    /// randomNo is drawn again. Start sets them to 0 and 1, so the very first generation call makes
    /// that draw.
    /// </summary>
    private int previousPatternNo, currentPatternNo;
    /// <summary>
    /// police, copManager, boatManager and diverManager are found by object name in Start, and
    /// ActivePoliceMode configures them for each police formation.
    /// </summary>
    private PoliceManager police;
    private CopVanManager copManager;
    private PoliceBoatManager boatManager;
    private DiverManager diverManager;
    /// <summary>
    /// Road name for the rows built last. Each builder sets it, and GetRoadType returns it when the
    /// front row has no RoadType of its own.
    /// </summary>
    public static string currentRoadType;
    /// <summary>
    /// Set by ActivePoliceMode. While it is true, generation adds only police rows, power-ups are
    /// not placed, and FindObstaclePatternPosition may place a PoliceZone row outside its spawn
    /// window. Within this class only Start sets it back to false.
    /// </summary>
    public static bool policeMode;
    public static bool powerUpMode;
    /// <summary>
    /// While this is false, GeneratePolicePattern writes Empty into every lane of its rows. Within
    /// this class only Start writes it.
    /// </summary>
    public static bool policePatternLoading;
    public static bool policeModeActivated;
    /// <summary>
    /// Counts police activations and selects both the formation in ActivePoliceMode and the row
    /// layout in GeneratePolicePattern. Above 10 it is redrawn into the range 7 to 10.
    /// </summary>
    public static int policeModeCount;
    /// <summary>
    /// Number of vans or boats used by the current formation, from 0 to 3.
    /// </summary>
    public static int policeNum;
    /// <summary>
    /// ActivePoliceMode raises policeBike and diver when a formation includes side officers on the
    /// road or divers on water.
    /// </summary>
    public static bool policeBike;
    public static bool diver;
    public static bool roadPoliceModeMightBeActivate;
    public static bool waterPoliceModeMightBeActivated;
    string lastPatternTag;

    /// <summary>
    /// Lengths of runs of the same power-up kind. Choosing a kind increments its counter and zeroes
    /// the other two, so at most two Magnets, one Nitro or two Shockers come in a row.
    /// </summary>
    int magnetNo, nitroNo, shockerNo;
    /// <summary>
    /// Selects the water builders, the water coin rows and the boat formations.
    /// GeneratePatternThroughTime toggles it once the switch timer has run out.
    /// </summary>
    public static bool waterRoadMode;
    public static bool WTRtransitionRoadMode;    // WaterRoad to Transition
    public static bool RTWtransitionRoadMode;    // Transition road to water road.
    /// <summary>
    /// GetRoadType increments these for each water or normal road piece it reports. Only Start
    /// resets them.
    /// </summary>
    static int waterRoadCount;
    static int finalRoadCount;
    /// <summary>
    /// Limits that SetNextRoadPattern rewrites.
    /// </summary>
    int maxWaterRoadLimit = 12;
    int maxFinalRoadLimit = 6;
    /// <summary>
    /// While this is true, Update adds frame time to switchTiming. GeneratePatternThroughTime flips
    /// the road type once the timer passes 10 seconds, then clears both.
    /// </summary>
    bool switchMode = false;
    /// <summary>
    /// Index of the 90-second period in which the current switch started. An odd value moves onto
    /// water and an even value leaves it.
    /// </summary>
    int transNo;
    float switchTiming = 0;
    /// <summary>
    /// Builder index for RandomisePattern. It starts at -1, so the first draw can never count as a
    /// repeat.
    /// </summary>
    int randomNo = -1;

    /// <summary>
    /// Resets all state, including statics that would otherwise keep values from an earlier run.
    /// GameObject.Find returns null when no object named Police, Van, WaterBoat, Divers or game
    /// exists, and the chained GetComponent call then throws a NullReferenceException.
    /// </summary>
    void Start()
    {

        distanceBetweenObstacles = 40.0f;
        previousPatternNo = 0;
        currentPatternNo = 1;
        currentRoadType = "FinalRoad";
        police = GameObject.Find("Police").GetComponent<PoliceManager>();
        copManager = GameObject.Find("Van").GetComponent<CopVanManager>();
        boatManager = GameObject.Find("WaterBoat").GetComponent<PoliceBoatManager>();
        diverManager = GameObject.Find("Divers").GetComponent<DiverManager>();
        lastPatternTag = "Nothing";
        magnetNo = nitroNo = shockerNo = 0;
        obstaclePoolingScript = GameObject.Find("game").GetComponent<ObstaclePooling>();
        ObstacleManager.Obstacle_Count = ObstacleManager.count = 0;
        // Setting Speed through the property also sets RoadPanning.speedFactor to 40.
        ObstacleManager.Speed = 40f;
        // The queue is static, so rows from a previous run would otherwise still be waiting here.
        patternList.Clear();
        patternCount = coinLaneCount = SBCount = 0;
        policePatternLoading = policeModeActivated = powerUpMode = policeMode = false;
        policeModeCount = policeNum = 0;
        policeBike = false;
        waterRoadMode = false;
        WTRtransitionRoadMode = RTWtransitionRoadMode = false;
        finalRoadCount = waterRoadCount = 0;
        // Starts the switch timer at load, so the first switch check can pass after 10 seconds.
        // transNo is still 0 at that point, so that check leaves the road type unchanged.
        switchMode = true;
        switchTiming = 0;

    }

    void Update()
    {
        // Time only accumulates while a switch is pending, so switchTiming measures seconds since
        // GeneratePatternThroughTime armed the switch.
        if (switchMode)
            switchTiming += Time.deltaTime;

    }
    /// <summary>
    /// Finds the obstacle pattern position.
    /// </summary>
    /// <param name="obj">Object.</param>
    /// <param name="NoOfObstaclePattern">No of obstacle pattern.</param>
    public void FindObstaclePatternPosition(GameObject obj, int NoOfObstaclePattern)
    {
        // An unbounded loop. The only exit is the break once startPoint has moved past the spawn
        // window.
        for (;;)
        {
            // The spawn window ends 63.3 units past obj's z. Example: with obj at z 100 and
            // startPoint.z at 150, a row with Distance 25 is placed at 175. startPoint then moves
            // to 215, which is beyond 163.3, so the next pass breaks.
            if (startPoint.z <= obj.transform.position.z + 63.3f)
            {
                // A holder is taken from the pool before the queue is checked. When the queue
                // turns out to be empty, that holder is destroyed below instead of being used.
                GameObject pos = obstaclePoolingScript.RemoveObstacles("ObstaclePosition");
                if (patternList.Count != 0)
                {
                    Patterns pattern = patternList[0];
                    patternList.Remove(patternList[0]);

                    // Distance is added before placement, so it is the gap in front of this row.
                    // With the 40 added after placement, consecutive rows sit 40 plus the later
                    // row's Distance apart.
                    startPoint = new Vector3(0f, 0f, startPoint.z + pattern.Distance);
                    // GetPowerUp may overwrite one lane of this row before any objects are
                    // fetched, so the power-up spawns as part of the row.
                    if (!policeMode && !PowerUp.progressBars[0].IsActive)
                    {
                        GetPowerUp(pattern);
                    }
                    pos.transform.position = new Vector3(pos.transform.position.x, pos.transform.position.y, startPoint.z);

                    // A null lane is handled like Empty and nothing is fetched for it. Builders
                    // that leave lanes unset rely on this.
                    if (pattern.Left != "Empty" && pattern.Left != null)
                    {
                        GameObject left = obstaclePoolingScript.RemoveObstacles(pattern.Left);
                        // Buses and the four listed car names have a behaviour in a child, and its
                        // speed comes from the row. Any other name is only positioned.
                        if (pattern.Left == "Bus")
                        {
                            BusBehaviour bus = left.GetComponentInChildren<BusBehaviour>();
                            bus.speed = pattern.busSpeed;
                        }
                        else if (pattern.Left == "Car1" || pattern.Left == "Car2" || pattern.Left == "CoinLaneCar1" || pattern.Left == "Car3")
                        {

                            CarBehaviour car = left.GetComponentInChildren<CarBehaviour>();
                            // Car2 runs at carSpeed minus 3 in the left lane but plus 3 in the
                            // center and right lanes. With carSpeed 18 that is 15 on the left and
                            // 21 elsewhere.
                            if (pattern.Left == "Car2")
                            {
                                car.speed = (pattern.carSpeed - 3.0f);
                            }
                            else
                                car.speed = (pattern.carSpeed);
                            // Records on the car which lane it was spawned in.
                            car.area = Enumerations.Area.Left;
                        }
                        // Left-lane x is -2.2. A Bulldozer sits at -1.2 instead, and the three
                        // gate names keep the x they already had in the pool.
                        if (pattern.Left == "Bulldozer")
                        {
                            left.transform.position = new Vector3(-1.2f, left.transform.position.y, startPoint.z);

                        }
                        else if (pattern.Left == "LeftGate_1" || pattern.Left == "RightGate_1" || pattern.Left == "LeftGate_2")
                        {
                            left.transform.position = new Vector3(left.transform.position.x, left.transform.position.y, startPoint.z);
                        }
                        else
                        {
                            left.transform.position = new Vector3(-2.2f, left.transform.position.y, startPoint.z);
                        }
                        // Every object is parented under the holder, so the row's pieces share one
                        // transform.
                        left.transform.parent = pos.transform;
                    }
                    if (pattern.Center != "Empty" && pattern.Center != null)
                    {
                        GameObject center = obstaclePoolingScript.RemoveObstacles(pattern.Center);
                        if (pattern.Center == "Bus")
                        {
                            BusBehaviour bus = center.GetComponentInChildren<BusBehaviour>();
                            bus.speed = pattern.busSpeed;
                        }
                        else if (pattern.Center == "Car1" || pattern.Center == "Car2" || pattern.Center == "CoinLaneCar1" || pattern.Center == "Car3")
                        {
                            CarBehaviour car = center.GetComponentInChildren<CarBehaviour>();
                            if (pattern.Center == "Car2")
                            {
                                car.speed = (pattern.carSpeed + 3.0f);
                            }
                            else
                                car.speed = (pattern.carSpeed);
                            car.area = Enumerations.Area.Mid;
                        }
                        // The center lane is always at x 0, with no special cases.
                        center.transform.position = new Vector3(0f, center.transform.position.y, startPoint.z);
                        center.transform.parent = pos.transform;
                    }
                    if (pattern.Right != "Empty" && pattern.Right != null)
                    {
                        GameObject right = obstaclePoolingScript.RemoveObstacles(pattern.Right);
                        if (pattern.Right == "Bus")
                        {
                            BusBehaviour bus = right.GetComponentInChildren<BusBehaviour>();
                            bus.speed = pattern.busSpeed;
                        }
                        else if (pattern.Right == "Car1" || pattern.Right == "Car2" || pattern.Right == "CoinLaneCar1" || pattern.Right == "Car3")
                        {
                            CarBehaviour car = right.GetComponentInChildren<CarBehaviour>();
                            if (pattern.Right == "Car2")
                            {
                                car.speed = (pattern.carSpeed + 3.0f);
                            }
                            else
                                car.speed = (pattern.carSpeed);
                            car.area = Enumerations.Area.Right;
                        }
                        // The right lane mirrors the left: x 2.2, a Bulldozer at 1.2, and
                        // LeftGate_1, RightGate_1 and RightGate_2 keep their pooled x.
                        if (pattern.Right == "Bulldozer")
                        {
                            right.transform.position = new Vector3(1.2f, right.transform.position.y, startPoint.z);

                        }
                        else if (pattern.Right == "LeftGate_1" || pattern.Right == "RightGate_1" || pattern.Right == "RightGate_2")
                        {
                            right.transform.position = new Vector3(right.transform.position.x, right.transform.position.y, startPoint.z);
                        }
                        else
                        {
                            right.transform.position = new Vector3(2.2f, right.transform.position.y, startPoint.z);
                        }
                        right.transform.parent = pos.transform;
                    }
                    previousPattern = pattern;
                }
                else
                {
                    // With nothing queued, ten rounds of generation refill the queue and the
                    // unused holder is destroyed. continue then repeats the window check for the
                    // same startPoint, so placement carries on from the new rows.
                    GeneratePatternThroughTime(obj, 10);
                    Destroy(pos);
                    continue;
                }
                // The holder is attached under obj, so the placed row becomes a child of it.
                pos.transform.parent = obj.transform;
                lastPatternPosition = pos;
                startPoint = new Vector3(0f, 0f, startPoint.z + distanceBetweenObstacles);

            }
            else
            {

                // Outside the window, a row is placed only in police mode and only when a
                // PoliceZone row heads the queue. It goes at startPoint.z regardless of the 63.3
                // limit, so the row queued by ActivePoliceMode is placed on the next call.
                if (policeMode)
                {
                    if (patternList.Count > 0)
                    {
                        if (HasPattern(patternList[0], "PoliceZone"))
                        {
                            GameObject pos = obstaclePoolingScript.RemoveObstacles("ObstaclePosition");
                            pos.transform.position = new Vector3(pos.transform.position.x, pos.transform.position.y, startPoint.z);
                            Patterns pattern = patternList[0];
                            patternList.Remove(patternList[0]);
                            // Only the center lane is spawned and the row's Distance is ignored.
                            // startPoint then advances by the usual 40.
                            GameObject center = obstaclePoolingScript.RemoveObstacles(pattern.Center);
                            center.transform.position = new Vector3(0f, center.transform.position.y, startPoint.z);
                            center.transform.parent = pos.transform;
                            pos.transform.parent = obj.transform;
                            lastPatternPosition = pos;
                            startPoint = new Vector3(0f, 0f, startPoint.z + distanceBetweenObstacles);

                        }
                    }
                }
                break;
            }
        }
    }

    /// <summary>
    /// Gets the random obstacle.
    /// </summary>
    /// <returns>The random obstacle.</returns>
    /// <param name="name1">Name 1.</param>
    /// <param name="name2">Name 2.</param>
    string GetRandomObstacle(string name1, string name2)
    {
        // Random.Range with int arguments excludes the upper bound, so 0 to 9 compared against 5
        // gives each name an even chance.
        if (Random.Range(0, 10) < 5)
        {
            return name1;
        }
        return name2;
    }

    /// <summary>
    /// name1 is returned half the time. name2 gets 40 percent of the rest, 20 percent overall, and
    /// name3 the remaining 30 percent.
    /// </summary>
    string GetRandomObstacle(string name1, string name2, string name3)
    {
        if (Random.Range(0, 10) < 5)
        {
            return name1;
        }
        if (Random.Range(0, 10) < 4)
        {
            return name2;
        }

        return name3;
    }
    /// <summary>
    /// Gets the empty region.
    /// </summary>
    /// <param name="p">P.</param>
    void GetEmptyRegion(Patterns p)
    {
        // Left becomes Empty 40 percent of the time, Right 36 percent (60 percent of the remaining
        // 60), and Center 24 percent. The chosen lane is overwritten whatever it held.
        if (Random.Range(0, 10) < 4)
        {
            p.Left = "Empty";
        }
        else if (Random.Range(0, 10) < 6)
        {
            p.Right = "Empty";
        }
        else
            p.Center = "Empty";
    }

    /// <summary>
    /// Gets the random region.
    /// </summary>
    /// <param name="p">P.</param>
    /// <param name="name">Name.</param>
    void GetRandomRegion(Patterns p, string name)
    {
        // Puts name in the first null lane of one of three orders: Left-Right-Center 40 percent,
        // Right-Center-Left 36 percent, Center-Left-Right 24 percent. Only null counts as free, so
        // a lane already holding Empty is not replaced. If all three lanes are set, nothing
        // changes.
        if (Random.Range(0, 10) < 4)
        {
            if (p.Left == null)
            {
                p.Left = name;
            }
            else if (p.Right == null)
            {
                p.Right = name;
            }
            else if (p.Center == null)
            {
                p.Center = name;
            }

        }
        else if (Random.Range(0, 10) < 6)
        {
            if (p.Right == null)
            {
                p.Right = name;
            }
            else if (p.Center == null)
            {
                p.Center = name;
            }
            else if (p.Left == null)
            {
                p.Left = name;
            }
        }
        else
        {

            if (p.Center == null)
            {
                p.Center = name;
            }
            else if (p.Left == null)
            {
                p.Left = name;
            }
            else if (p.Right == null)
            {
                p.Right = name;
            }
        }

    }
    void GetRandomRegion(Patterns p, string name1, string name2, string name3)
    {
        // Fills exactly one lane: the first null one in the drawn order. That lane gets name1 if
        // it is first in the order, name2 if second, name3 if third. On a fresh row the first lane
        // is always free, so only name1 is placed and the other two lanes stay null.
        if (Random.Range(0, 10) < 4)
        {
            if (p.Left == null)
            {
                p.Left = name1;
            }
            else if (p.Right == null)
            {
                p.Right = name2;
            }
            else if (p.Center == null)
            {
                p.Center = name3;
            }

        }
        else if (Random.Range(0, 10) < 6)
        {
            if (p.Right == null)
            {
                p.Right = name1;
            }
            else if (p.Center == null)
            {
                p.Center = name2;
            }
            else if (p.Left == null)
            {
                p.Left = name3;
            }
        }
        else
        {

            if (p.Center == null)
            {
                p.Center = name1;
            }
            else if (p.Left == null)
            {
                p.Left = name2;
            }
            else if (p.Right == null)
            {
                p.Right = name3;
            }
        }
    }
    /// <summary>
    /// Determines if has pattern the specified p name.
    /// </summary>
    /// <returns><c>true</c> if has pattern the specified p name; otherwise, <c>false</c>.</returns>
    /// <param name="p">P.</param>
    /// <param name="name">Name.</param>
    bool HasPattern(Patterns p, string name)
    {
        // Compares with ordinary string equality, so a null name matches an unset lane.
        if (p.Left == name)
        {
            return true;
        }
        if (p.Center == name)
        {
            return true;
        }
        if (p.Right == name)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Swapping the specified p, p1 and p2.
    /// </summary>
    /// <param name="p">P.</param>
    /// <param name="p1">P1.</param>
    /// <param name="p2">P2.</param>
    void Swapping(Patterns p, Patterns p1, Patterns p2)
    {
        // Only the first lane, in Left, Center, Right order, that p1 and p2 share is handled. p's
        // value in that lane is exchanged with one of p's other two lanes, chosen 50/50.
        if (p1.Left == p2.Left)
        {
            string swaper = ((Random.Range(0, 10) < 5) ? p.Right : p.Center);
            if (p.Right == swaper)
            {
                p.Right = p.Left;
                p.Left = swaper;
            }
            else
            {
                p.Center = p.Left;
                p.Left = swaper;
            }

        }
        else if (p1.Center == p2.Center)
        {
            string swaper = ((Random.Range(0, 10) < 5) ? p.Right : p.Left);

            if (p.Right == swaper)
            {
                p.Right = p.Center;
                p.Center = swaper;
            }
            else
            {
                p.Left = p.Center;
                p.Center = swaper;
            }
        }
        else if (p1.Right == p2.Right)
        {
            string swaper = ((Random.Range(0, 10) < 5) ? p.Center : p.Left);
            if (p.Center == swaper)
            {
                p.Center = p.Right;
                p.Right = swaper;
            }
            else
            {
                p.Left = p.Right;
                p.Right = swaper;
            }
        }
        // If p still equals p1 in all three lanes, it is rotated: Left takes Right, Right takes
        // Center, and Center takes the old Left. Example: Barrier, CoinLane, StopBoard (left to
        // right) becomes StopBoard, Barrier, CoinLane.
        if (p.Left == p1.Left && p.Center == p1.Center && p.Right == p1.Right)
        {
            string swaper = p.Left;
            p.Left = p.Right;
            p.Right = p.Center;
            p.Center = swaper;
        }
    }
    /// <summary>
    /// Actives the police mode.
    /// </summary>
    void ActivePoliceMode()
    {
        // Adding 6 seconds moves RoadPanning.time out of the 0–5 second window that
        // GeneratePatternThroughTime checks. Example: at 61.5 the second of the minute is 1;
        // afterwards the time is 67.5 and the second is 7. The extra time also counts toward the
        // speed bands.
        RoadPanning.time = RoadPanning.time + 6.0f;
        policeModeCount++;
        // Activations past the tenth redraw the count from 7 to 10, because the integer upper
        // bound 11 is excluded. Later activations therefore reuse formations 7 through 10.
        if (policeModeCount > 10)
        {
            policeModeCount = Random.Range(7, 11);
        }

        // Queued rows are dropped and a single PoliceZone row replaces them.
        // FindObstaclePatternPosition places that row even outside its spawn window.
        patternList.Clear();
        policeMode = true;
        Patterns pattern = new Patterns();
        patternList.Add(pattern);
        pattern.Left = "Empty";
        pattern.Right = "Empty";
        pattern.Center = "PoliceZone";
        // On the road, the count selects which of copManager's left, center and right vans run and
        // whether each may turn left or right. It also selects which police bikes join and the
        // value of copManager.loop. The van flags are only set to true here.
        if (!waterRoadMode)
        {

            if (policeModeCount == 1)
            {
                copManager.centerVan = true;
                policeNum = 1;
                copManager.centerVanScript.isLeftTurning = true;
                copManager.centerVanScript.isRightTurning = true;
                copManager.loop = 1;


            }
            else if (policeModeCount == 2)
            {
                copManager.centerVan = true;
                policeNum = 1;
                copManager.centerVanScript.isLeftTurning = false;
                copManager.centerVanScript.isRightTurning = false;
                // Count 2 adds a right-side bike next to a center van that may not turn.
                policeBike = true;
                police.rightPolice = true;
                police.leftPolice = false;
                copManager.loop = 1;


            }
            else if (policeModeCount == 3)
            {
                // Count 3 uses no van at all, only the left bike.
                policeNum = 0;
                policeBike = true;
                police.leftPolice = true;
                police.rightPolice = false;
                copManager.loop = 1;


            }
            else if (policeModeCount == 4)
            {
                copManager.centerVan = true;
                policeNum = 1;
                copManager.centerVanScript.isLeftTurning = true;
                copManager.centerVanScript.isRightTurning = true;
                copManager.loop = 1;


            }
            else if (policeModeCount == 5 || policeModeCount == 6)
            {
                // Counts 5 and 6 share one formation: left and center vans, with only the center
                // van allowed to turn.
                copManager.leftVan = true;
                copManager.centerVan = true;
                policeNum = 2;
                copManager.centerVanScript.isLeftTurning = true;
                copManager.centerVanScript.isRightTurning = true;
                copManager.leftVanScript.isLeftTurning = false;
                copManager.leftVanScript.isRightTurning = false;
                copManager.loop = 1;

            }
            else if (policeModeCount == 7)
            {
                // Count 7 sends all three vans with turning disabled on each, and no bikes.
                copManager.leftVan = true;
                copManager.centerVan = true;
                copManager.rightVan = true;
                policeNum = 3;
                copManager.rightVanScript.isLeftTurning = false;
                copManager.rightVanScript.isRightTurning = false;
                copManager.leftVanScript.isLeftTurning = false;
                copManager.leftVanScript.isRightTurning = false;
                copManager.centerVanScript.isLeftTurning = false;
                copManager.centerVanScript.isRightTurning = false;
                copManager.loop = 1;

            }
            else if (policeModeCount == 8)
            {
                copManager.centerVan = true;
                policeNum = 1;
                copManager.centerVanScript.isLeftTurning = true;
                copManager.centerVanScript.isRightTurning = true;
                policeBike = true;
                police.rightPolice = true;
                police.leftPolice = true;
                // On both road and water, counts 8 and 9 use loop 2, counts of 10 or more use loop
                // 4, and every lower count uses loop 1.
                copManager.loop = 2;

            }
            else if (policeModeCount == 9)
            {
                copManager.leftVan = true;
                copManager.rightVan = true;
                policeNum = 2;
                copManager.rightVanScript.isLeftTurning = false;
                copManager.rightVanScript.isRightTurning = false;
                copManager.leftVanScript.isLeftTurning = false;
                copManager.leftVanScript.isRightTurning = false;
                copManager.loop = 2;

            }
            else if (policeModeCount >= 10)
            {
                copManager.rightVan = true;
                policeNum = 1;
                copManager.rightVanScript.isLeftTurning = true;
                copManager.rightVanScript.isRightTurning = true;
                policeBike = true;
                police.leftPolice = true;
                police.rightPolice = false;
                copManager.loop = 4;

            }
        }
        else if (waterRoadMode)
        {

            // On water the same counts drive boatManager's boats and diverManager's divers. Count
            // 3 here again uses no boat (policeNum 0), only a left diver.
            if (policeModeCount == 1)
            {
                boatManager.centerVan = true;
                policeNum = 1;
                boatManager.centerVanScript.isLeftTurning = true;
                boatManager.centerVanScript.isRightTurning = true;
                boatManager.loop = 1;
            }
            else if (policeModeCount == 2)
            {
                boatManager.centerVan = true;
                policeNum = 1;
                boatManager.centerVanScript.isLeftTurning = true;
                boatManager.centerVanScript.isRightTurning = true;
                diver = true;
                diverManager.rightPolice = true;
                diverManager.leftPolice = false;
                boatManager.loop = 1;
            }
            else if (policeModeCount == 3)
            {
                policeNum = 0;
                diver = true;
                diverManager.leftPolice = true;
                diverManager.rightPolice = false;
                boatManager.loop = 1;
            }
            else if (policeModeCount == 4)
            {
                boatManager.centerVan = true;
                policeNum = 1;
                boatManager.centerVanScript.isLeftTurning = true;
                boatManager.centerVanScript.isRightTurning = true;
                diver = true;
                diverManager.leftPolice = true;
                diverManager.rightPolice = false;
                boatManager.loop = 1;
            }
            else if (policeModeCount == 5)
            {
                boatManager.centerVan = true;
                policeNum = 1;
                boatManager.centerVanScript.isLeftTurning = true;
                boatManager.centerVanScript.isRightTurning = true;
                diver = true;
                diverManager.leftPolice = true;
                diverManager.rightPolice = true;
                boatManager.loop = 1;
            }
            else if (policeModeCount == 6)
            {
                boatManager.leftVan = true;
                policeNum = 1;
                boatManager.leftVanScript.isLeftTurning = true;
                boatManager.leftVanScript.isRightTurning = true;
                diver = true;
                diverManager.leftPolice = true;
                diverManager.rightPolice = false;
                boatManager.loop = 1;
            }
            else if (policeModeCount == 7)
            {
                // Count 7 is the only water formation with all three boats, and none of them may
                // turn.
                boatManager.leftVan = true;
                boatManager.centerVan = true;
                boatManager.rightVan = true;
                policeNum = 3;
                boatManager.rightVanScript.isLeftTurning = false;
                boatManager.rightVanScript.isRightTurning = false;
                boatManager.leftVanScript.isLeftTurning = false;
                boatManager.leftVanScript.isRightTurning = false;
                boatManager.centerVanScript.isLeftTurning = false;
                boatManager.centerVanScript.isRightTurning = false;
                boatManager.loop = 1;
            }
            else if (policeModeCount == 8)
            {
                boatManager.leftVan = true;
                policeNum = 1;
                boatManager.leftVanScript.isLeftTurning = true;
                boatManager.leftVanScript.isRightTurning = true;
                diver = true;
                diverManager.leftPolice = true;
                diverManager.rightPolice = true;
                boatManager.loop = 2;
            }
            else if (policeModeCount == 9)
            {
                boatManager.centerVan = true;
                policeNum = 1;
                boatManager.centerVanScript.isLeftTurning = true;
                boatManager.centerVanScript.isRightTurning = true;
                diver = true;
                diverManager.leftPolice = true;
                diverManager.rightPolice = true;
                boatManager.loop = 2;
            }
            else if (policeModeCount >= 10)
            {
                // From count 10, left and right boats may both turn, and a left diver joins.
                boatManager.leftVan = true;
                boatManager.rightVan = true;
                policeNum = 2;
                boatManager.leftVanScript.isLeftTurning = true;
                boatManager.leftVanScript.isRightTurning = true;
                boatManager.rightVanScript.isLeftTurning = true;
                boatManager.rightVanScript.isRightTurning = true;
                diver = true;
                diverManager.leftPolice = true;
                diverManager.rightPolice = false;
                boatManager.loop = 4;
            }

        }
    }
    /// <summary>
    /// Writes all three lanes as one rotation of the names. Half the time they go in the given
    /// order. A quarter of the time they shift so name1 is on the right, and the last quarter so
    /// name1 is in the center.
    /// </summary>
    void AssignRandomRegions(Patterns p, string name1, string name2, string name3)
    {
        if (Random.Range(0, 10) < 5)
        {
            p.Left = name1;
            p.Center = name2;
            p.Right = name3;
        }
        else if (Random.Range(0, 10) < 5)
        {
            p.Left = name2;
            p.Center = name3;
            p.Right = name1;
        }
        else
        {
            p.Left = name3;
            p.Center = name1;
            p.Right = name2;
        }
    }
    /// <summary>
    /// Gets the power up at some position in road.
    /// </summary>
    /// <param name="p">Patterns.</param>
    void GetPowerUp(Patterns p)
    {
        // Counts the rows passed in. A power-up goes on the 22nd row, and the count restarts from
        // zero afterwards.
        patternCount++;
        if (patternCount >= 22)
        {
            string powerUp = "Empty";
            // v runs from 0 to 11 and splits evenly: Magnet for 0–3, Nitro for 4–7 and Shocker for
            // 8–11. A kind at its run limit falls through to the next test. Example: v 2 with two
            // Magnets already placed gives Nitro, because nitroNo was zeroed when the Magnets were
            // chosen.
            int v = Random.Range(0, 12);
            if (!waterRoadMode)
            {

                if (v <= 3 && magnetNo < 2)
                {
                    powerUp = "Magnet";
                    magnetNo++;
                    nitroNo = shockerNo = 0;


                }
                else if (v <= 7 && nitroNo < 1 && !policeMode && !waterRoadMode)
                {
                    powerUp = "Nitro";
                    nitroNo++;
                    magnetNo = shockerNo = 0;

                }
                else if (v > 7 && shockerNo < 2)
                {
                    powerUp = "Shocker";
                    shockerNo++;
                    magnetNo = nitroNo = 0;
                }
                else if (powerUp == "Empty")
                {
                    // When the chosen kind is at its limit, the draw is repeated recursively on
                    // the same row, and that draw places the power-up.
                    GetPowerUp(p);
                    return;

                }
                // HasPattern(p, "Empty") does not depend on the lane, so a row with any Empty lane
                // always gets the power-up in Left, replacing whatever Left held. Without Empty
                // lanes, the first CoinLane lane in Left, Right, Center order is used.
                if (HasPattern(p, "CoinLane") || HasPattern(p, "Empty"))
                {

                    if (p.Left == "CoinLane" || HasPattern(p, "Empty"))
                    {
                        p.Left = powerUp;
                    }
                    else if (p.Right == "CoinLane" || HasPattern(p, "Empty"))
                    {
                        p.Right = powerUp;
                    }
                    else if (p.Center == "CoinLane" || HasPattern(p, "Empty"))
                    {
                        p.Center = powerUp;
                    }
                    else
                    {
                        p.Center = powerUp;
                    }

                }
                else
                {
                    // GetRandomRegion fills only a null lane. The counter below is reset either
                    // way.
                    GetRandomRegion(p, powerUp);
                }
            }
            else
            {
                // On water the power-up is always WaterMagnet. It is placed by the same rules,
                // with WaterCoinLane in place of CoinLane, and the run counters are left
                // unchanged.
                powerUp = "WaterMagnet";
                if (HasPattern(p, "WaterCoinLane") || HasPattern(p, "Empty"))
                {
                    if (p.Left == "WaterCoinLane" || HasPattern(p, "Empty"))
                    {
                        p.Left = powerUp;
                    }
                    else if (p.Right == "WaterCoinLane" || HasPattern(p, "Empty"))
                    {
                        p.Right = powerUp;
                    }
                    else if (p.Center == "WaterCoinLane" || HasPattern(p, "Empty"))
                    {
                        p.Center = powerUp;
                    }
                    else
                    {
                        p.Center = powerUp;
                    }
                }
                else
                {
                    GetRandomRegion(p, powerUp);
                }
            }
            // A call that recursed returns before reaching here; the inner call has already reset
            // the count.
            patternCount = 0;
        }
    }

    /// <summary>
    /// Appends n rows with Empty in all three lanes. With n zero or negative, nothing is added.
    /// </summary>
    static void GetEmptyPattern(int n)
    {
        for (int i = 0; i < n; i++)
        {
            Patterns p = new Patterns();
            patternList.Add(p);
            p.Left = "Empty";
            p.Center = "Empty";
            p.Right = "Empty";
        }
    }

    public static string GetRoadType()
    {

        // Each call names one road piece. On entering water, the first call clears the queue,
        // queues five empty rows for the transition piece and returns RTWTransitionRoad. Later
        // water calls count water pieces and arm WTRtransitionRoadMode, so the first call after
        // leaving water does the same and returns WTRTransitionRoad.
        if (waterRoadMode)
        {
            if (RTWtransitionRoadMode)
            {
                patternList.Clear();
                GetEmptyPattern(5);
                RTWtransitionRoadMode = false;
                return "RTWTransitionRoad";
            }
            else
            {
                waterRoadCount++;
                WTRtransitionRoadMode = true;
                return "WaterRoad";
            }
        }
        else
        {
            if (WTRtransitionRoadMode)
            {
                patternList.Clear();
                GetEmptyPattern(5);
                WTRtransitionRoadMode = false;
                return "WTRTransitionRoad";
            }
            else
            {
                finalRoadCount++;
                // Outside transitions, the front row's RoadType takes precedence over
                // currentRoadType. Only Pattern3 sets RoadType, so HammerJackRoad rows at the
                // front report HammerJackRoad even after later builders have changed
                // currentRoadType.
                if (patternList.Count != 0)
                {
                    if (patternList[0].RoadType != null)
                    {
                        return patternList[0].RoadType;
                    }
                }
                return currentRoadType;
            }
        }
    }
    /// <summary>
    /// Sets the next road pattern.
    /// </summary>
    void SetNextRoadPattern()
    {
        // Before 75 seconds, one of three final/water limit pairs is drawn, each a third of the
        // time: 6/12, 4/8 or 9/5. From 75 seconds on, the pair is always 9/5.
        int time = (int)RoadPanning.time;
        if (time < 75)
        {
            int x = Random.Range(1, 4);
            if (x == 1)
            {
                maxFinalRoadLimit = 6;
                maxWaterRoadLimit = 12;
            }
            else if (x == 2)
            {
                maxFinalRoadLimit = 4;
                maxWaterRoadLimit = 8;
            }
            else if (x == 3)
            {
                maxFinalRoadLimit = 9;
                maxWaterRoadLimit = 5;
            }
        }
        else if (time >= 75)
        {
            maxFinalRoadLimit = 9;
            maxWaterRoadLimit = 5;
        }
        else
        {
            maxFinalRoadLimit = 6;
            maxWaterRoadLimit = 3;
        }
    }
    /// <summary>
    /// /*FOR EASY*/
    /// </summary>
    void Challenge1()
    {
        // Builds five rounds of three rows, fifteen in all. The rows are a vehicle pair with a
        // Barrier at distance 25 and speed 18, two CoinLanes with a Car2 at 30, and CoinLane, Bus
        // and StopBoard at 25.
        currentRoadType = "FinalRoad";
        for (int i = 0; i < 5; i++)
        {
            Patterns p = new Patterns();
            patternList.Add(p);
            int n = patternList.IndexOf(p);

            p.Distance = 25;
            p.busSpeed = p.carSpeed = 18;
            AssignRandomRegions(p, "Car3", "Bus", "Barrier");
            // With more than six rows queued, n is at least 6, so rows n-3 and n-6 exist. Inside
            // this builder those are the matching rows one and two rounds earlier.
            if (patternList.Count > 6)
            {
                Swapping(p, patternList[n - 3], patternList[n - 6]);
            }

            p = new Patterns();
            patternList.Add(p);
            n = patternList.IndexOf(p);
            p.Distance = 30;
            AssignRandomRegions(p, "CoinLane", "CoinLane", "Car2");
            if (patternList.Count > 6)
            {
                Swapping(p, patternList[n - 3], patternList[n - 6]);
            }

            p = new Patterns();
            patternList.Add(p);
            p.Distance = 25;
            n = patternList.IndexOf(p);

            p.busSpeed = p.carSpeed = 18;
            AssignRandomRegions(p, "CoinLane", "Bus", "StopBoard");
            if (patternList.Count > 6)
            {
                Swapping(p, patternList[n - 3], patternList[n - 6]);
            }


        }
    }

    /// <summary>
    /// /*FOR EASY*/
    /// </summary>
    void Challenge2()
    {
        // Builds four rounds of three rows at distance 20: a vehicle row, a lone center
        // RetractableBarrier, and a row of two vehicles with a CoinLane. The barrier row is not
        // passed to Swapping.
        currentRoadType = "FinalRoad";
        //FINAL ROAD PATTERN

        for (int i = 0; i < 4; i++)
        {

            Patterns p = new Patterns();
            patternList.Add(p);
            int n = patternList.IndexOf(p);

            p.Distance = 20;
            p.busSpeed = p.carSpeed = 18;
            AssignRandomRegions(p, "Car1", "Bus", "Car3");
            if (patternList.Count > 6)
            {
                Swapping(p, patternList[n - 3], patternList[n - 6]);
            }


            p = new Patterns();
            patternList.Add(p);
            p.Distance = 20;
            n = patternList.IndexOf(p);
            p.Center = "RetractableBarrier";
            p.Left = "Empty";
            p.Right = "Empty";

            p = new Patterns();
            patternList.Add(p);
            p.Distance = 20;
            n = patternList.IndexOf(p);

            p.busSpeed = p.carSpeed = 18;
            AssignRandomRegions(p, "Car3", "CoinLane", "Car1");
            if (patternList.Count > 6)
            {
                Swapping(p, patternList[n - 3], patternList[n - 6]);
            }



        }
    }
    /// <summary>
    /// Puts the coin lane.
    /// </summary>
    void PutCoinLane()
    {
        // Three rows of CoinLane in every lane. GeneratePatternThroughTime inserts them before a
        // repeat of the same challenge combination.
        currentRoadType = "FinalRoad";
        for (int i = 0; i < 3; i++)
        {
            Patterns p = new Patterns();
            patternList.Add(p);
            int n = patternList.IndexOf(p);
            p.Left = "CoinLane";
            p.Center = "CoinLane";
            p.Right = "CoinLane";
        }
    }

    /// <summary>
    /// FINAL ROAD PATTERNS
    /// * EASY *
    /// </summary>
    void Pattern1()
    {
        // Builds three rows, each holding two of StopBoard or Barrier plus a CoinLane. temp2 is
        // Barrier whenever temp is StopBoard, so a row holds at most one StopBoard. Both are
        // Barrier a quarter of the time.
        currentRoadType = "FinalRoad";
        for (int i = 0; i < 3; i++)
        {
            string temp, temp2;
            temp = ((Random.Range(0, 10) < 5) ? "StopBoard" : "Barrier");
            if (temp == "Barrier")
            {
                temp2 = ((Random.Range(0, 10) < 5) ? "StopBoard" : "Barrier");
            }
            else
            {
                temp2 = "Barrier";
            }
            Patterns p = new Patterns();
            patternList.Add(p);
            int n = patternList.IndexOf(p);

            if (temp == "StopBoard" || temp2 == "StopBoard")
            {
                if (patternList.Count > 2)
                {
                    // When the previous row had a StopBoard, this row keeps its StopBoard out of
                    // that lane. Example: after a left StopBoard, the row becomes either CoinLane,
                    // StopBoard, Barrier or Barrier, CoinLane, StopBoard, left to right.
                    if (patternList[n - 1].Left == "StopBoard")
                    {
                        p.Center = (Random.Range(0, 10) < 5) ? "StopBoard" : "CoinLane";
                        p.Right = (p.Center == "StopBoard") ? "Barrier" : "StopBoard";
                        p.Left = (p.Right == "Barrier") ? "CoinLane" : "Barrier";

                    }
                    else if (patternList[n - 1].Center == "StopBoard")
                    {
                        p.Right = (Random.Range(0, 10) < 5) ? "StopBoard" : "CoinLane";
                        p.Left = (p.Right == "StopBoard") ? "Barrier" : "StopBoard";
                        p.Center = (p.Left == "Barrier") ? "CoinLane" : "Barrier";
                    }
                    else if (patternList[n - 1].Right == "StopBoard")
                    {
                        p.Left = (Random.Range(0, 10) < 5) ? "StopBoard" : "CoinLane";
                        p.Center = (p.Left == "StopBoard") ? "Barrier" : "StopBoard";
                        p.Right = (p.Center == "Barrier") ? "CoinLane" : "Barrier";
                    }
                    else
                    {
                        AssignRandomRegions(p, temp, temp2, "CoinLane");
                    }
                }
                else
                {
                    // Layout odds are 30 percent temp, temp2, CoinLane; 28 percent temp, CoinLane,
                    // temp2; and 42 percent CoinLane, temp2, temp.
                    if (Random.Range(0, 10) < 3)
                    {
                        p.Left = temp;
                        p.Center = temp2;
                        p.Right = "CoinLane";
                    }
                    else if (Random.Range(0, 10) < 4)
                    {
                        p.Left = temp;
                        p.Center = "CoinLane";
                        p.Right = temp2;
                    }
                    else
                    {
                        p.Left = "CoinLane";
                        p.Center = temp2;
                        p.Right = temp;
                    }
                }
            }
            else
            {
                if (Random.Range(0, 10) < 3)
                {
                    p.Left = temp;
                    p.Center = temp2;
                    p.Right = "CoinLane";
                }
                else if (Random.Range(0, 10) < 4)
                {
                    p.Left = temp;
                    p.Center = "CoinLane";
                    p.Right = temp2;
                }
                else
                {
                    p.Left = "CoinLane";
                    p.Center = temp2;
                    p.Right = temp;
                }
            }

            // A row identical to the one before is reshuffled through Swapping. n is at least 2
            // here, so rows n-1 and n-2 exist.
            if (patternList.Count > 2)
            {
                Patterns p1 = patternList[n - 1];
                if (patternList.Count > 2 && (p.Left == p1.Left) && (p.Center == p1.Center) && (p.Right == p1.Right))
                {

                    Swapping(p, patternList[n - 1], patternList[n - 2]);
                }
            }
        }
    }
    /// <summary>
    /// /*EASY*/
    /// </summary>
    void Pattern2()
    {
        // The same three rows as Pattern1 but with vehicle speeds 14, followed by one
        // moving-vehicle row.
        currentRoadType = "FinalRoad";
        for (int i = 0; i < 3; i++)
        {
            string temp, temp2;
            temp = ((Random.Range(0, 10) < 5) ? "StopBoard" : "Barrier");
            if (temp == "Barrier")
            {
                temp2 = ((Random.Range(0, 10) < 5) ? "StopBoard" : "Barrier");
            }
            else
            {
                temp2 = "Barrier";
            }
            Patterns p = new Patterns();
            patternList.Add(p);
            int n = patternList.IndexOf(p);
            p.busSpeed = p.carSpeed = 14;
            if (temp == "StopBoard" || temp2 == "StopBoard")
            {
                if (patternList.Count > 2)
                {
                    if (patternList[n - 1].Left == "StopBoard")
                    {
                        p.Center = (Random.Range(0, 10) < 5) ? "StopBoard" : "CoinLane";
                        p.Right = (p.Center == "StopBoard") ? "Barrier" : "StopBoard";
                        p.Left = (p.Right == "Barrier") ? "CoinLane" : "Barrier";

                    }
                    else if (patternList[n - 1].Center == "StopBoard")
                    {
                        p.Right = (Random.Range(0, 10) < 5) ? "StopBoard" : "CoinLane";
                        p.Left = (p.Right == "StopBoard") ? "Barrier" : "StopBoard";
                        p.Center = (p.Left == "Barrier") ? "CoinLane" : "Barrier";
                    }
                    else if (patternList[n - 1].Right == "StopBoard")
                    {
                        p.Left = (Random.Range(0, 10) < 5) ? "StopBoard" : "CoinLane";
                        p.Center = (p.Left == "StopBoard") ? "Barrier" : "StopBoard";
                        p.Right = (p.Center == "Barrier") ? "CoinLane" : "Barrier";
                    }
                    else
                    {
                        AssignRandomRegions(p, temp, temp2, "CoinLane");
                    }
                }
                else
                {
                    if (Random.Range(0, 10) < 3)
                    {
                        p.Left = temp;
                        p.Center = temp2;
                        p.Right = "CoinLane";
                    }
                    else if (Random.Range(0, 10) < 4)
                    {
                        p.Left = temp;
                        p.Center = "CoinLane";
                        p.Right = temp2;
                    }
                    else
                    {
                        p.Left = "CoinLane";
                        p.Center = temp2;
                        p.Right = temp;
                    }
                }
            }
            else
            {
                if (Random.Range(0, 10) < 3)
                {
                    p.Left = temp;
                    p.Center = temp2;
                    p.Right = "CoinLane";
                }
                else if (Random.Range(0, 10) < 4)
                {
                    p.Left = temp;
                    p.Center = "CoinLane";
                    p.Right = temp2;
                }
                else
                {
                    p.Left = "CoinLane";
                    p.Center = temp2;
                    p.Right = temp;
                }
            }

            if (patternList.Count > 2)
            {
                Patterns p1 = patternList[n - 1];
                if (patternList.Count > 2 && (p.Left == p1.Left) && (p.Center == p1.Center) && (p.Right == p1.Right))
                {

                    Swapping(p, patternList[n - 1], patternList[n - 2]);
                }
            }

        }


        //MOVING BUSES ON THE ROAD
        Patterns p2 = new Patterns();
        patternList.Add(p2);
        int n2 = patternList.IndexOf(p2);
        p2.Distance = 25;
        p2.busSpeed = p2.carSpeed = 14;
        string temp3, temp4;

        // temp3 is Car1 or Bus a quarter of the time each and Car2 half the time. temp4 is always
        // Car1 or Bus.
        if (Random.Range(0, 10) < 5)
        {
            temp3 = ((Random.Range(0, 10) < 5) ? "Car1" : "Car2");
        }
        else
        {
            temp3 = ((Random.Range(0, 10) < 5) ? "Bus" : "Car2");
        }
        if (temp3 == "Car1" || temp3 == "Bus")
        {
            temp4 = ((Random.Range(0, 10) < 5) ? "Car1" : "Bus");
        }
        else
        {
            temp4 = ((Random.Range(0, 10) < 5) ? "Bus" : "Car1");
        }
        if (Random.Range(0, 10) < 3)
        {
            p2.Left = temp3;
            p2.Center = temp4;
            p2.Right = "CoinLane";
        }
        else if (Random.Range(0, 10) < 4)
        {
            p2.Left = temp3;
            p2.Center = "CoinLane";
            p2.Right = temp4;
        }
        else
        {
            p2.Left = "CoinLane";
            p2.Center = temp4;
            p2.Right = temp3;
        }
        // Swapping is applied here without first checking for an identical row. It compares
        // against the previous two rows.
        if (patternList.Count > 2)
        {
            Swapping(p2, patternList[n2 - 1], patternList[n2 - 2]);
        }
        // Next to a center Bus, any Car2 in the left or right lane is replaced by Empty.
        if (p2.Center == "Bus")
        {
            if (p2.Left == "Car2")
            {
                p2.Left = (p2.Left != "CoinLane") ? "Empty" : p2.Left;
            }
            if (p2.Right == "Car2")
            {
                p2.Right = (p2.Right != "CoinLane") ? "Empty" : p2.Right;
            }
        }

    }
    /// <summary>
    /// /*EASY*/
    /// </summary>
    void Pattern3()
    {
        // Builds three HammerJackRoad rows. The first holds a StopBoard or Barrier pair with a
        // CoinLane; the next two hold centered barriers or a side Bulldozer. RoadType marks these
        // rows for GetRoadType.
        currentRoadType = "HammerJackRoad";
        string temp, temp2;
        temp = ((Random.Range(0, 10) < 5) ? "StopBoard" : "Barrier");
        if (temp == "Barrier")
        {
            temp2 = ((Random.Range(0, 10) < 5) ? "StopBoard" : "Barrier");
        }
        else
        {
            temp2 = "Barrier";
        }
        Patterns p = new Patterns();
        patternList.Add(p);
        int n = patternList.IndexOf(p);
        p.busSpeed = p.carSpeed = 14;
        p.RoadType = "HammerJackRoad";

        if (Random.Range(0, 10) < 3)
        {
            p.Left = temp;
            p.Center = temp2;
            p.Right = "CoinLane";
        }
        else if (Random.Range(0, 10) < 4)
        {
            p.Left = temp;
            p.Center = "CoinLane";
            p.Right = temp2;
        }
        else
        {
            p.Left = "CoinLane";
            p.Center = temp2;
            p.Right = temp;
        }

        if (patternList.Count > 2)
        {
            Swapping(p, patternList[n - 1], patternList[n - 2]);
        }
        // A StopBoard outside the center is moved there, and the old center value takes its lane.
        // Example: StopBoard, Barrier, CoinLane becomes Barrier, StopBoard, CoinLane.
        if (HasPattern(p, "StopBoard") && p.Center != "StopBoard")
        {
            string oldCenter = p.Center;
            p.Center = "StopBoard";
            p.Left = (p.Left != "StopBoard") ? p.Left : oldCenter;
            p.Right = (p.Right != "StopBoard") ? p.Right : oldCenter;
            p.Center = "StopBoard";
        }

        for (int i = 0; i < 2; i++)
        {
            p = new Patterns();
            patternList.Add(p);
            n = patternList.IndexOf(p);
            p.busSpeed = p.carSpeed = 14;
            p.RoadType = "HammerJackRoad";

            // Across the three branches, RetractableBarrier comes 40 percent of the time,
            // Bulldozer 35 percent and BeamBarrier 25 percent.
            if (Random.Range(0, 10) < 5)
            {
                temp = ((Random.Range(0, 10) < 5) ? "RetractableBarrier" : "Bulldozer");
            }
            else if (Random.Range(0, 10) < 4)
            {
                temp = ((Random.Range(0, 10) < 5) ? "BeamBarrier" : "Bulldozer");
            }
            else
            {
                temp = ((Random.Range(0, 10) < 5) ? "RetractableBarrier" : "BeamBarrier");
            }

            // Barriers sit alone in the center. A Bulldozer takes one side with a CoinLane on the
            // other and an Empty center, and placement moves it in to x 1.2 or -1.2.
            if (temp == "RetractableBarrier" || temp == "BeamBarrier")
            {
                p.Center = temp;
                p.Left = "Empty";
                p.Right = "Empty";
            }
            else
            {
                if (Random.Range(0, 10) < 5)
                {
                    p.Left = temp;
                    p.Center = "Empty";
                    p.Right = "CoinLane";
                }
                else
                {
                    p.Left = "CoinLane";
                    p.Center = "Empty";
                    p.Right = temp;
                }
            }
        }
    }
    /// <summary>
    /// /*EASY*/
    /// </summary>
    void Pattern4()
    {
        // Builds five rows. First a vehicle with a StopBoard and a CoinLane, with no Distance set.
        // Then a moving-vehicle row with one Empty lane, and finally three rows of two vehicles
        // with a Barrier.
        currentRoadType = "FinalRoad";
        Patterns p = new Patterns();
        patternList.Add(p);
        int n = patternList.IndexOf(p);
        p.busSpeed = p.carSpeed = 14;

        //InNER OBJECT
        string temp = ((Random.Range(0, 10) < 5) ? "Car1" : "Bus");
        if (Random.Range(0, 10) < 3)
        {
            p.Left = temp;
            p.Center = "StopBoard";
            p.Right = "CoinLane";
        }
        else if (Random.Range(0, 10) < 4)
        {
            p.Left = "CoinLane";
            p.Center = temp;
            p.Right = "StopBoard";
        }
        else
        {
            p.Left = "StopBoard";
            p.Center = "CoinLane";
            p.Right = temp;
        }

        p = new Patterns();

        //MOVING BUSES ON THE ROAD

        patternList.Add(p);
        n = patternList.IndexOf(p);
        p.Distance = 25;
        p.busSpeed = p.carSpeed = 14;
        string temp3, temp4;

        if (Random.Range(0, 10) < 5)
        {
            temp3 = ((Random.Range(0, 10) < 5) ? "Car1" : "Car2");
        }
        else
        {
            temp3 = ((Random.Range(0, 10) < 5) ? "Bus" : "Car2");
        }
        // When the first pick is Car2, the second is always Bus.
        if (temp3 == "Car1" || temp3 == "Bus")
        {
            temp4 = ((Random.Range(0, 10) < 5) ? "Car1" : "Bus");
        }
        else
        {
            temp4 = "Bus";
        }
        // Each layout raises only one speed to 16 and leaves the other at 14, so one vehicle kind
        // moves faster in that row.
        if (Random.Range(0, 10) < 3)
        {
            p.Left = temp3;
            p.Center = "Empty";
            p.Right = temp4;
            p.busSpeed = 15 + 1;
        }
        else if (Random.Range(0, 10) < 4)
        {
            p.Left = "Empty";
            p.Center = temp4;
            p.Right = temp3;
            p.carSpeed = 15 + 1;
        }
        else
        {
            p.Left = temp3;
            p.Center = temp4;
            p.Right = "Empty";
            p.busSpeed = 15 + 1;
        }

        // Three more rows follow, each pairing two vehicles with a Barrier at distance 25.
        for (int i = 0; i < 3; i++)
        {
            p = new Patterns();
            patternList.Add(p);
            n = patternList.IndexOf(p);
            p.Distance = 25;
            p.busSpeed = p.carSpeed = 14;

            temp3 = ((Random.Range(0, 10) < 5) ? "Car1" : "Bus");
            temp4 = ((Random.Range(0, 10) < 5) ? "Bus" : "Car1");

            // The raised speed depends on the layout: cars run at 16 in the first and third
            // layouts, buses in the second.
            if (Random.Range(0, 10) < 3)
            {
                p.Left = temp3;
                p.Center = "Barrier";
                p.Right = temp4;
                p.carSpeed = 15 + 1;
            }
            else if (Random.Range(0, 10) < 4)
            {
                p.Left = "Barrier";
                p.Center = temp4;
                p.Right = temp3;
                p.busSpeed = 15 + 1;
            }
            else
            {
                p.Left = temp4;
                p.Center = temp3;
                p.Right = "Barrier";
                p.carSpeed = 15 + 1;
            }

        }
    }
    /// <summary>
    /// /*EASY*/
    /// </summary>
    void Pattern5()
    {
        // Builds five rows at speed 18 or default: a lone obstacle, a lone center
        // RetractableBarrier, a vehicle between two side obstacles, a lone CoinLane, and a vehicle
        // pair beside a right CoinLane.
        currentRoadType = "FinalRoad";
        Patterns p = new Patterns();
        patternList.Add(p);
        int n = patternList.IndexOf(p);
        p.Distance = 25;
        // The call below sees only null lanes, so only Bus is placed, in Left, Right or Center at
        // 40, 36 and 24 percent. The other lanes stay null and spawn nothing.
        p.busSpeed = p.carSpeed = 18;
        //INSERTING 3 PATTERNS
        GetRandomRegion(p, "Bus", "CoinLaneCar1", "Barrier");

        p = new Patterns();
        patternList.Add(p);
        n = patternList.IndexOf(p);

        //ADDING RETRACTABLE BARRIER.
        p.Center = "RetractableBarrier";
        p.Left = "Empty";
        p.Right = "Empty";

        p = new Patterns();
        patternList.Add(p);
        n = patternList.IndexOf(p);
        p.Distance = 20;
        // objName2 is Barrier whenever objName is StopBoard, so the two side obstacles are never
        // both StopBoard.
        string objName = ((Random.Range(0, 10) < 5) ? "StopBoard" : "Barrier");
        string objName2;
        if (objName != "StopBoard")
        {
            objName2 = ((Random.Range(0, 10) < 5) ? "StopBoard" : "Barrier");
        }
        else
        {
            objName2 = "Barrier";
        }
        // The center vehicle comes from GetRandomObstacle: Car1 50 percent, Car2 20 percent, Bus
        // 30 percent.
        if (Random.Range(0, 10) < 5)
        {
            p.Left = objName;
            p.Center = GetRandomObstacle("Car1", "Car2","Bus");
            p.Right = objName2;
        }
        else
        {
            p.Left = objName2;
            p.Center = GetRandomObstacle("Car1", "Car2", "Bus");
            p.Right = objName;
        }

        //ADDING COIN LANE
        p = new Patterns();
        patternList.Add(p);
        n = patternList.IndexOf(p);
        p.Distance = 25;
        p.busSpeed = p.carSpeed = 18;
        // Only the first name can reach this fresh row, so one lane gets CoinLane and the other
        // two stay null.
        GetRandomRegion(p, "CoinLane", GetRandomObstacle("Car1", "Car2","Bus"), "CoinLane");

        p = new Patterns();
        patternList.Add(p);
        n = patternList.IndexOf(p);
        p.Distance = 25;
        p.busSpeed = p.carSpeed = 18;
        if (Random.Range(0, 10) < 5)
        {
            objName = GetRandomObstacle("Bus", "Car1","Car2");
        }
        else
        {
            objName = GetRandomObstacle("Bus", "Car3","Car2");
        }
        // The pairing rules never produce two Car2 in one row: a Bus pairs with Car1 or Car2, a
        // Car1 with Car3 or Car2, and anything else with Bus or Car1.
        if (objName == "Bus")
        {
            objName2 = ((Random.Range(0, 10) < 5) ? "Car1" : "Car2");
        }
        else if (objName == "Car1")
        {
            objName2 = ((Random.Range(0, 10) < 5) ? "Car3" : "Car2");
        }
        else
            objName2 = ((Random.Range(0, 10) < 5) ? "Bus" : "Car1");
        p.Right = "CoinLane";
        // A Car2 in the pair always takes the center lane, and otherwise the two go left and
        // center in either order. Example: Bus with Car2 gives Bus, Car2, CoinLane left to right.
        if (objName == "Car2")
        {
            p.Center = objName;
            p.Left = objName2;
        }
        else if (objName2 == "Car2")
        {
            p.Center = objName2;
            p.Left = objName;
        }
        else
        {
            p.Left = ((Random.Range(0, 10) < 5) ? objName : objName2);
            if (p.Left == objName)
            {
                p.Center = objName2;
            }
            else
                p.Center = objName;
        }

    }

    //-------------------------------------------water road patterns--------------------------------------------//
    /// <summary>
    /// /*WATER ROAD PATTERN*/
    /// </summary>
    void WaterPattern1()
    {
        // Builds three rounds of three water rows. Each round has a Beacon with a WaterCoinLane
        // and an Empty lane, a lone LeftGate_1 on the left, and a WaterCoinLane beside a
        // RightGate_1 on the right.
        currentRoadType = "WaterRoad";
        for (int i = 0; i < 3; i++)
        {
            Patterns p = new Patterns();
            patternList.Add(p);
            int n = patternList.IndexOf(p);


            string st = ((Random.Range(0, 10) < 5) ? "Beacon" : "Beacon");

            if (Random.Range(0, 10) < 3)
            {
                p.Left = st;
                p.Center = "Empty";
                p.Right = "WaterCoinLane";
            }
            else if (Random.Range(0, 10) < 4)
            {
                p.Left = "WaterCoinLane";
                p.Center = st;
                p.Right = "Empty";
            }
            else
            {
                p.Left = "Empty";
                p.Center = "WaterCoinLane";
                p.Right = st;
            }
            // Swapping runs once at least three rows are queued, so rows n-1 and n-2 exist.
            if (patternList.Count > 2)
            {
                Swapping(p, patternList[n - 1], patternList[n - 2]);
            }
            p = new Patterns();
            patternList.Add(p);
            n = patternList.IndexOf(p);
            // Gate names keep the x they have in the pool when placed, so only their z comes from
            // the row.
            p.Left = "LeftGate_1";
            p.Center = "Empty";
            p.Right = "Empty";

            p = new Patterns();
            patternList.Add(p);
            n = patternList.IndexOf(p);
            p.Left = "WaterCoinLane";
            p.Center = "Empty";
            p.Right = "RightGate_1";

        }
    }

    void WaterPattern2()
    {
        // Builds three water rows: a LeftGate_2 on the left, then one gate with a WaterCoinLane on
        // the opposite side, then Beacons on both sides of an Empty center.
        currentRoadType = "WaterRoad";
        Patterns p = new Patterns();
        patternList.Add(p);
        int n = patternList.IndexOf(p);
        p.Left = "LeftGate_2";
        p.Center = "Empty";
        p.Right = "Empty";

        p = new Patterns();
        patternList.Add(p);
        n = patternList.IndexOf(p);
        if (Random.Range(0, 10) < 5)
        {
            p.Left = "LeftGate_1";
            p.Center = "Empty";
            p.Right = "WaterCoinLane";
        }
        else
        {
            p.Left = "WaterCoinLane";
            p.Center = "Empty";
            p.Right = "RightGate_1";
        }
        p = new Patterns();
        patternList.Add(p);
        n = patternList.IndexOf(p);
        p.Left = "Beacon";
        p.Center = "Empty";
        p.Right = "Beacon";



    }
    /// <summary>
    /// Generates the pattern through time.
    /// </summary>
    /// <param name="obj">Object.</param>
    /// <param name="NoOfObstaclePattern">No of obstacle pattern.</param>
    public void GeneratePatternThroughTime(GameObject obj, int NoOfObstaclePattern)
    {
        // The queue is first cut to 100 rows, dropping the newest rows beyond that. Each of the
        // NoOfObstaclePattern rounds below may then append more.
        if (patternList.Count > 100)
        {
            patternList.RemoveRange(100, patternList.Count - 100);
        }
        for (int i = 0; i < NoOfObstaclePattern; i++)
        {

            // Police mode, road switching and the coin-only rows only start after 20 seconds.
            if (RoadPanning.time > 20.0f)
            {
                // Police mode starts in the first six whole seconds of each minute, unless it is
                // already on or the first progress bar is active. Example: at 121.4 seconds the
                // second is 1, so it starts.
                int secondOfMinute = (int)RoadPanning.time % 60;
                if (secondOfMinute <= 5 && !policeMode && !PowerUp.progressBars[0].IsActive)
                {
                    ActivePoliceMode();
                    break;
                }
                else if (!policeMode)
                {
                    // In the first 13 whole seconds of each 90-second period, a switch is armed
                    // and its period is remembered. Example: at 185 seconds, 185 % 90 is 5 and
                    // transNo is 2.
                    int time = ((int)RoadPanning.time) % 90;
                    if (time <= 12 && !switchMode)
                    {
                        transNo = (int)RoadPanning.time / 90;
                        switchMode = true;
                        switchTiming = 0;
                    }
                    // After more than 10 seconds of Update time, an odd period moves onto water
                    // and arms the transition road, and an even period leaves water. Example: 95
                    // seconds gives period 1, so a road run switches to water.
                    if (switchMode && switchTiming > 10)
                    {
                        if (transNo % 2 != 0 && !waterRoadMode)
                        {
                            RTWtransitionRoadMode = true;
                            waterRoadMode = true;

                        }
                        else if (transNo % 2 != 1 && waterRoadMode)
                        {
                            waterRoadMode = false;
                        }

                        switchMode = false;
                        switchTiming = 0;
                    }
                }
                // In police mode, each round adds three police rows and then stops generation for
                // this call.
                if (policeMode)
                {
                    GeneratePolicePattern();
                    break;
                }

                else if (PowerUp.progressBars[0].IsActive && !waterRoadMode)
                {
                    // While the first progress bar is active, the queue becomes five rows with a
                    // coin lane in a single lane: left 30 percent, center 40 percent, right 30
                    // percent. Generation then stops for this call.
                    patternList.Clear();
                    int n = Random.Range(0, 10);
                    for (int pos = 0; pos < 5; pos++)
                    {
                        Patterns p = new Patterns();
                        patternList.Add(p);
                        if (n < 3)
                        {
                            p.Left = "CoinLane";
                            p.Center = "Empty";
                            p.Right = "Empty";
                        }
                        else if (n < 7)
                        {
                            p.Left = "Empty";
                            p.Center = "CoinLane";
                            p.Right = "Empty";
                        }
                        else
                        {
                            p.Left = "Empty";
                            p.Center = "Empty";
                            p.Right = "CoinLane";
                        }

                    }
                    break;
                }
                else if (PowerUp.progressBars[0].IsActive && waterRoadMode)
                {
                    patternList.Clear();
                    int n = Random.Range(0, 10);
                    for (int pos = 0; pos < 5; pos++)
                    {
                        Patterns p = new Patterns();
                        patternList.Add(p);
                        if (n < 3)
                        {
                            p.Left = "WaterCoinLane";
                            p.Center = "Empty";
                            p.Right = "Empty";
                        }
                        else if (n < 7)
                        {
                            p.Left = "Empty";
                            p.Center = "WaterCoinLane";
                            p.Right = "Empty";
                        }
                        else
                        {
                            p.Left = "Empty";
                            p.Center = "Empty";
                            p.Right = "WaterCoinLane";
                        }

                    }
                    break;
                }

            }

            // On entering a new time band, the queue is cleared and a new pattern index is drawn.
            // If the draw repeats the previous one, it is moved up (4 wraps to 2) or down, or set to
            // 3 when it cannot go below 1.
            if (previousPatternNo != currentPatternNo)
            {
                // All rows queued so far are discarded, including those built in the previous
                // round under the old band.
                patternList.Clear();
                previousPatternNo = currentPatternNo;
                int prevRandomNo = randomNo;

                switch (currentPatternNo)
                {

                    // Band 1 picks a builder index from 0 to 3, band 2 from 1 to 4, and bands 3 to
                    // 5 from 2 to 4. Band 6 has no case and keeps the last index.
                    case 1: randomNo = Random.Range(0, 4); break;
                    case 2: randomNo = Random.Range(1, 5); break;
                    case 3: randomNo = Random.Range(2, 5); break;
                    case 4: randomNo = Random.Range(2, 5); break;
                    case 5: randomNo = Random.Range(2, 5); break;

                }
                // The repeat adjustment can leave the band's range. Example: in band 3 a repeated
                // 2 moved down becomes 1.
                if (randomNo == prevRandomNo)
                {
                    if (Random.Range(0, 2) == 0)
                    {
                        randomNo = randomNo < 4 ? randomNo + 1 : 2;
                    }
                    else
                    {
                        if (randomNo > 1)
                            randomNo--;
                        else
                            randomNo = 3;
                    }
                }
            }


            // Below 75 seconds, an empty queue is first seeded with one full row before the
            // builder runs.
            if (RoadPanning.time < 75)
            {

                if (patternList.Count == 0)
                {
                    Patterns p = new Patterns();
                    patternList.Add(p);
                    if (!waterRoadMode)
                    {
                        AssignRandomRegions(p, "Barrier", "CoinLane", "StopBoard");
                    }
                    else
                    {
                        AssignRandomRegions(p, "Empty", "LeftGate_2", "Empty");
                    }
                }
                // Each band sets Speed, which also updates RoadPanning.speedFactor: 40 here, then
                // 45, 50 and 55, and 60 from 715 seconds on.
                ObstacleManager.Speed = 40;
                if (!waterRoadMode)
                    RandomisePattern();
                else
                {
                    if (Random.Range(0, 10) < 5)
                    {
                        WaterPattern1();
                    }
                    else
                    {
                        WaterPattern2();
                    }
                }
                // The band is recorded after building, so a band change is noticed at the top of
                // the next round. That round clears the queue and redraws randomNo.
                currentPatternNo = 1;
            }
            else if (RoadPanning.time >= 75 && RoadPanning.time < 315)
            {
                ObstacleManager.Speed = 45;
                if (!waterRoadMode)
                    RandomisePattern();
                else
                {
                    if (Random.Range(0, 10) < 5)
                    {
                        WaterPattern1();
                    }
                    else
                        WaterPattern2();
                }
                currentPatternNo = 2;
            }
            else if (RoadPanning.time >= 315 && RoadPanning.time < 515)
            {
                ObstacleManager.Speed = 50;
                if (!waterRoadMode)
                    RandomisePattern();
                else
                {
                    if (Random.Range(0, 10) < 5)
                    {
                        WaterPattern1();
                    }
                    else
                        WaterPattern2();
                }
                currentPatternNo = 3;
            }
            else if (RoadPanning.time >= 515 && RoadPanning.time < 715)
            {
                ObstacleManager.Speed = 55;
                if (!waterRoadMode)
                    RandomisePattern();
                else
                {
                    if (Random.Range(0, 10) < 5)
                    {
                        WaterPattern1();
                    }
                    else
                        WaterPattern2();
                }



                currentPatternNo = 4;
            }
            else if (RoadPanning.time >= 715 && RoadPanning.time < 915)
            {
                ObstacleManager.Speed = 60;
                if (!waterRoadMode)
                    RandomisePattern();
                else
                {
                    if (Random.Range(0, 10) < 5)
                    {
                        WaterPattern1();
                    }
                    else
                        WaterPattern2();
                }
                currentPatternNo = 5;
            }
            else
            {
                // From 915 seconds on, the road uses fixed combinations of the challenge builders,
                // chosen 50, 25 and 25 percent. Picking the same combination as last time first
                // adds three full CoinLane rows.
                ObstacleManager.Speed = 60;
                if (!waterRoadMode)
                {
                    if (Random.Range(0, 10) < 5)
                    {
                        if (lastPatternTag == "ChallengePattern1")
                        {
                            PutCoinLane();
                        }
                        Challenge1();
                        Pattern3();
                        Challenge1();
                        lastPatternTag = "ChallengePattern1";
                    }
                    else if (Random.Range(0, 10) < 5)
                    {
                        if (lastPatternTag == "ChallengePattern2")
                        {
                            PutCoinLane();
                        }
                        Challenge2();
                        Challenge2();
                        Pattern4();
                        lastPatternTag = "ChallengePattern2";
                    }
                    else
                    {
                        if (lastPatternTag == "ChallengePattern3")
                        {
                            PutCoinLane();
                        }
                        Pattern5();
                        Challenge2();
                        Challenge1();
                        lastPatternTag = "ChallengePattern3";
                    }
                }
                else
                {
                    if (Random.Range(0, 10) < 5)
                    {
                        WaterPattern1();
                    }
                    else
                        WaterPattern2();
                }
                // Band 6 has no case in the redraw switch, so entering it clears the queue once
                // and keeps randomNo.
                currentPatternNo = 6;
            }
        }
    }
    /// <summary>
    /// Generates the police pattern.
    /// </summary>
    void GeneratePolicePattern()
    {
        // Appends three rows per call. Until policePatternLoading is set, they are empty. After
        // that, the layout depends on policeModeCount. Counts without a case here leave every lane
        // null, so nothing spawns: 1, 7 and 8 on the road; 1, 5 and 7 or more on water.
        for (int i = 0; i < 3; i++)
        {
            Patterns p = new Patterns();
            patternList.Add(p);
            int n = patternList.IndexOf(p);

            if (!policePatternLoading)
            {
                p.Left = p.Center = p.Right = "Empty";
            }
            else if (!waterRoadMode)
            {
                if (policeModeCount == 2)
                {
                    p.Left = "Barrier";
                    p.Center = "Empty";
                    p.Right = "Empty";
                }
                else if (policeModeCount == 3)
                {
                    p.Center = "Empty";
                    p.Left = "Empty";
                    p.Right = "StopBoard";
                    // With at least three rows queued, the center is StopBoard only after two
                    // Barrier centers in a row, and Barrier otherwise. With fewer rows the center
                    // stays Empty.
                    if (patternList.Count > 2)
                    {
                        if (patternList[n - 1].Center == "Barrier" && patternList[n - 2].Center == "Barrier")
                        {
                            p.Center = "StopBoard";
                        }
                        else
                        {
                            p.Center = "Barrier";
                        }
                    }
                }
                else if (policeModeCount == 4)
                {
                    p.Left = "Empty";
                    p.Center = "Empty";
                    p.Right = "StopBoard";
                }
                else if (policeModeCount == 5 || policeModeCount == 6)
                {
                    p.Left = "Empty";
                    p.Center = "Empty";
                    p.Right = "Barrier";
                }
                else if (policeModeCount == 9)
                {
                    p.Left = "Empty";
                    p.Center = "StopBoard";
                    p.Right = "Empty";
                }
                else if (policeModeCount >= 10)
                {

                    p.Left = "Empty";
                    p.Center = "StopBoard";
                    p.Right = "Empty";
                }
            }
            else
            {
                // On water, Beacons alternate sides by count: left for 2 and 4, right for 3 and 6.
                if (policeModeCount == 2)
                {
                    p.Left = "Beacon";
                    p.Center = "Empty";
                    p.Right = "Empty";
                }
                else if (policeModeCount == 3)
                {
                    p.Center = "Empty";
                    p.Left = "Empty";
                    p.Right = "Beacon";
                }
                else if (policeModeCount == 4)
                {
                    p.Left = "Beacon";
                    p.Center = "Empty";
                    p.Right = "Empty";
                }
                else if (policeModeCount == 6)
                {
                    p.Left = "Empty";
                    p.Center = "Empty";
                    p.Right = "Beacon";
                }
            }
        }
    }
    /// <summary>
    /// Randomises the pattern.
    /// </summary>
    void RandomisePattern()
    {
        // Maps the builder index to a road builder: 0 Pattern1, 1 Pattern2, 2 Pattern3, 3
        // Pattern5, 4 Pattern4. Any other value, such as the initial -1, adds nothing.
        switch (randomNo)
        {
            case 0: Pattern1(); break;
            case 1: Pattern2(); break;
            case 2: Pattern3(); break;
            case 3: Pattern5(); break;
            case 4: Pattern4(); break;
        }
    }
}
