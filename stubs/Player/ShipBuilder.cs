// Stand-in for the engine's Ship scene file (levels 2 and 4): its objects and wiring.
using GameBrain.InGame;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static class ShipBuilder
    {
        public static void Build()
        {
            GameObject gui = Thing("GUI", null, Vector3.zero);
            gui.AddComponent<AssignUIScreenInstance>();
            GameObject menu = Thing("IngameMenu", gui, Vector3.zero);
            Thing("txt_coins", menu, new Vector3(500, 560, 0)).AddComponent<Text>();
            Image helthBar = Thing("helthBar", menu, new Vector3(100, 560, 0)).AddComponent<Image>();
            GameObject timer = Thing("Timer", menu, new Vector3(300, 560, 0));
            timer.AddComponent<Timer>();
            Thing("Text", timer, Vector3.zero).AddComponent<Text>();
            GameButton("btn_pause", menu, new Vector3(900, 560, 0));
            GameButton("WatchAdsIncressSpeed", menu, new Vector3(700, 560, 0));
            InGameBuilder.Controls(menu.transform);
            GameObject adPanel = Thing("watchAdPannal", gui, Vector3.zero);
            GameButton("btn_watchaddcontinue", adPanel, new Vector3(400, 300, 0));
            GameButton("btn_watchaddfailed", adPanel, new Vector3(600, 300, 0));
            adPanel.SetActive(false);
            GameObject tutorial = Thing("TutorialPannalForShip", gui, Vector3.zero);
            tutorial.SetActive(false);

            GameObject water = new GameObject("Water");
            water.AddComponent<MeshRenderer>().material = new Material("Water");
            GameObject cruise = Ship("cruise", new Vector3(-15, 0, 0), new Vector3(20, 12, 60), 1900, 0.5f, helthBar);
            GameObject boat = Ship("boat", new Vector3(15, 0, 0), new Vector3(6, 4, 14), 1500, 1f, helthBar);
            BoatManager cruiseControl = cruise.GetComponent<BoatManager>();

            GameObject park = Thing("LastParkPoint", null, new Vector3(0, 0, 1500));
            park.AddComponent<Animator>();
            park.AddComponent<BoxCollider>().isTrigger = true;
            park.GetComponent<BoxCollider>().size = new Vector3(60, 20, 60);
            park.AddComponent<LastParkPoint>();
            GameObject route = Route("WayPoints", new Vector3(0, 0, 300), new Vector3(120, 0, 700), new Vector3(0, 0, 1100), new Vector3(0, 0, 1500));
            foreach (GameObject ship in new[] { cruise, boat })
            {
                DirectionBar direction = Thing("DirectionBar", ship, new Vector3(0, 20, 30)).AddComponent<DirectionBar>();
                direction.wayPointTransform = route.transform;
                direction.ship = ship.transform;
            }

            GameObject ai = Thing("AIBoat", null, new Vector3(300, 0, 0));
            ai.AddComponent<BoxCollider>().size = new Vector3(6, 4, 16);
            BoatAI boatAI = ai.AddComponent<BoatAI>();
            boatAI.maxSteerAngle = 2;
            boatAI.rayDistance = 30;
            boatAI.MIN_DISTANSE_BETWEEN_TARGET = 15;
            boatAI.speed = 10;
            boatAI.wayPoint = Route("AIWayPoints", new Vector3(300, 0, 200), new Vector3(500, 0, 200), new Vector3(500, 0, -200), new Vector3(300, 0, -200)).transform;
            GameObject sensors = Thing("Sensors", ai, new Vector3(0, 0, 9));
            boatAI.sesnoresParentTransform = sensors.transform;
            Thing("Middle", sensors, Vector3.zero);
            Thing("Left", sensors, new Vector3(-3, 0, 0));
            Thing("Right", sensors, new Vector3(3, 0, 0));
            Thing("Left_Angle", sensors, new Vector3(-3, 0, 0)).transform.localRotation = Quaternion.Euler(0, -30, 0);
            Thing("Right_Angle", sensors, new Vector3(3, 0, 0)).transform.localRotation = Quaternion.Euler(0, 30, 0);
            Thing("rock", null, new Vector3(-40, 0, 400)).AddComponent<BoxCollider>().size = new Vector3(20, 20, 20);
            Thing("rock1", null, new Vector3(40, 0, 800)).AddComponent<BoxCollider>().size = new Vector3(20, 20, 20);
            Thing("rock2", null, new Vector3(-60, 0, 1200)).AddComponent<BoxCollider>().size = new Vector3(20, 20, 20);

            new GameObject("GameHealthManager").AddComponent<GameHealthManager>().lifeBar = cruise.GetComponent<BoatLifeBar>();
            GameObject rig = new GameObject("CameraManager");
            rig.AddComponent<CameraManagerInGame>();
            GameObject pivot = Thing("CameraPivot", rig, Vector3.zero);
            GameObject shipCamera = Thing("ShipCamera", pivot, new Vector3(0, 5, -10));
            shipCamera.tag = "MainCamera";
            shipCamera.AddComponent<Camera>();
            shipCamera.AddComponent<CameraClippingDevice>();
            BoatCameraManager follow = shipCamera.AddComponent<BoatCameraManager>();
            follow.control = cruiseControl;
            follow.distance = AnimationCurve.Linear(0, 40, 1, 80);
            follow.angle = AnimationCurve.Linear(0, 20, 1, 12);
            GameObject top = Thing("TopCamera", rig, new Vector3(0, 150, 0));
            top.transform.localRotation = Quaternion.Euler(90, 0, 0);
            top.AddComponent<Camera>();
            GameObject side = Thing("SideCamera", rig, new Vector3(80, 20, 0));
            side.transform.localRotation = Quaternion.Euler(0, -90, 0);
            side.AddComponent<Camera>();
            SetCameraView views = rig.AddComponent<SetCameraView>();
            views.camViews = new[] { pivot.transform, top.transform, side.transform };
            Thing("btn_camera", menu, new Vector3(900, 400, 0)).AddComponent<Button>().onClick.AddPersistentListener(views, "ChangeViewpoint");

            BoatInGameController controller = new GameObject("BoatInGameController").AddComponent<BoatInGameController>();
            controller.camSetting = new BoatInGameController.CamSetting { Cam = pivot, camPosFor_boat = Thing("camPosFor_boat", null, new Vector3(0, 12, -30)).transform, camPosFor_cruise = Thing("camPosFor_cruise", null, new Vector3(0, 30, -80)).transform };
            controller.waterSetting = new BoatInGameController.WaterSetting
            {
                water = water,
                ForCruise = new[] { new Color(0f, 0.2f, 0.4f, 1f), new Color(0.1f, 0.5f, 0.7f, 1f) },
                ForBoat = new[] { new Color(0f, 0.3f, 0.3f, 1f), new Color(0.2f, 0.6f, 0.5f, 1f) }
            };
            controller.skySetting = new BoatInGameController.SkyboxSetting { skyBoxForBoat = new Material("SkyBoat"), skyBoxForCruise = new Material("SkyCruise") };
            controller.cruise = cruise;
            controller.ship = boat;
            controller.watchAdPannal = adPanel;
            controller.TutorialPannalForShip = tutorial;
        }

        static GameObject Ship(string name, Vector3 pos, Vector3 size, float maxSpeed, float dmgConst, Image helthBar)
        {
            GameObject ship = Thing(name, null, pos);
            ship.AddComponent<Rigidbody>().useGravity = false;
            ship.AddComponent<BoxCollider>().size = size;
            ship.AddComponent<BoatValuesContainer>().maxMovementSpeed = maxSpeed;
            BoatManager control = ship.AddComponent<BoatManager>();
            BoatLifeBar life = ship.AddComponent<BoatLifeBar>();
            life.Controler = control;
            life.helthBar = helthBar;
            life.dmgConst = dmgConst;
            DetectCollision detect = ship.AddComponent<DetectCollision>();
            detect.Controler = control;
            detect.helth = life;
            ship.AddComponent<FollowCameraInGame>();
            GameObject tilt = Thing("Tilt", ship, Vector3.zero);
            tilt.AddComponent<BoatRotation>().control = control;
            Thing("Bobble", tilt, Vector3.zero).AddComponent<BoatEffect>().control = control;
            GameObject smoke = Thing("Smoke", ship, new Vector3(0, size.y, -size.z / 2));
            smoke.AddComponent<Smoketrail>().emmiters = new EllipsoidParticleEmitter[] {
                Thing("Emitter", smoke, new Vector3(-1, 0, 0)).AddComponent<EllipsoidParticleEmitter>(),
                Thing("Emitter1", smoke, new Vector3(1, 0, 0)).AddComponent<EllipsoidParticleEmitter>() };
            return ship;
        }

        static GameObject Route(string name, params Vector3[] points)
        {
            GameObject route = new GameObject(name);
            for (int i = 0; i < points.Length; i++) Thing(i.ToString(), route, points[i]);
            return route;
        }

        static GameObject Thing(string name, GameObject parent, Vector3 pos)
        {
            GameObject go = Ui.Go(name, parent != null ? parent.transform : null);
            go.transform.localPosition = pos;
            return go;
        }

        static void GameButton(string name, GameObject parent, Vector3 pos)
        {
            Ui.Btn(name, parent.transform).transform.localPosition = pos;
        }
    }
}
