// Stand-in for the engine's InGame scene file (bus levels 1, 3, 5 and the bonus run) and its cut scene prefabs.
using CARCONTROLLERENGINE;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Player
{
    public static class InGameBuilder
    {
        public static void Build()
        {
            GameObject cutScene = Engine.BuildPrefab(CutScene), endCutScene = Engine.BuildPrefab(EndCutScene);

            GameObject control = Ui.Go("GameContol", null);
            GameObject menu = Ui.Go("IngameMenu", control.transform);
            Ui.Btn("btn_pause", menu.transform);
            menu.SetActive(false);
            GameObject[] levels = new GameObject[4];
            string[] names = { "Level1Assets", "Level3Assets", "LevelAssets", "BonusAssets" };
            for (int i = 0; i < 4; i++) levels[i] = Ui.Go(names[i], null);
            Ui.Go("RigidbodyPause", null).AddComponent<RigidbodyPause>();

            GameObject road = At("Road", null, 0, -0.5f, 250);
            road.tag = "road";
            Box(road, new Vector3(20, 1, 620), false);
            Transform checkpoints = Ui.Go("Checkpoints", null).transform;
            for (int i = 0; i < 10; i++)
            {
                GameObject c = At(i.ToString(), checkpoints, 0, 3, 30 + 40 * i);
                c.tag = i % 3 == 2 ? "Speed_Down" : "Speed_Up";
                Box(c, new Vector3(20, 4, 2), true);
            }
            Box(At("halfdistance", null, 0, 3, 210), new Vector3(20, 4, 2), true);
            GameObject finishAssets = Ui.Go("LevelCompleteAssets", null);
            GameObject finish = At("Finish", finishAssets.transform, 0, 3, 450);
            finish.tag = "levelcomplite";
            Box(finish, new Vector3(20, 4, 2), true);
            GameObject barrier = At("LevelCompliteBarrier", finishAssets.transform, 0, 1, 445);
            barrier.AddComponent<Animator>();
            finishAssets.SetActive(false);
            GameObject arrow = At("ArrowSign", null, 0, 5, 420);
            arrow.SetActive(false);
            Transform breakers = Ui.Go("SpeedBreakers", null).transform;
            At("SpeedBreaker", breakers, 0, 0, 150);
            At("SpeedBreaker", breakers, 0, 0, 300);
            Box(At("PowerUp", null, 3, 1.5f, 120), Vector3.one * 2, true).gameObject.AddComponent<PowerUpScript>();
            GameObject coins = Ui.Go("Coins", null);
            for (int i = 0; i < 5; i++) Box(At("Coin", coins.transform, i % 2 * 4 - 2, 1.5f, 60 + 20 * i), Vector3.one, true).gameObject.tag = "coin";
            Box(At("Barricade", null, 30, 1, 300), Vector3.one * 2, false);
            GameObject sign = At("Board", null, 12, 4, 100);
            sign.AddComponent<MeshRenderer>().material = new Material("BoardSign");
            BoardChange board = sign.AddComponent<BoardChange>();
            board.england = new Texture2D(1, 1) { name = "england" };
            board.france = new Texture2D(1, 1) { name = "france" };
            Ui.Go("ShipProps", null).AddComponent<DeleteScene>().myType = DeleteScene.sceneobj.SHIP;
            Ui.Go("RacingProps", null).AddComponent<DeleteScene>().myType = DeleteScene.sceneobj.RACING;
            GameObject cubes = Ui.Go("Cubes", null);
            for (int i = 0; i < 57; i++) Ui.Go("Cube", cubes.transform);
            cubes.AddComponent<CubeScripts>();
            AICar();

            Transform gui = Ui.Screen("GUI", null).transform;
            gui.gameObject.AddComponent<CanvasScaler>();
            gui.gameObject.AddComponent<CameraAspect>();
            Ui.Txt("txt_coins", Ui.Go("CoinBar", Ui.Go("HUD", gui).transform).transform, "0");
            Image health = Ui.Img("Helthbar", gui).GetComponent<Image>();
            Image needle = Rect("SpedometerAncher", Ui.Img("Speedometer", gui).transform).AddComponent<Image>();
            Controls(gui);
            GameObject gearButton = Ui.Img("btn_gear", gui);
            GearController gear = gearButton.AddComponent<GearController>();
            gear.gearImage = gearButton.GetComponent<Image>();
            // Unity's Sprite has no public constructor and is made with Sprite.Create; here a
            // sprite is made from a name alone.
            gear.ForwordImage = new Sprite("gear_forward");
            gear.backwordImage = new Sprite("gear_reverse");
            gearButton.AddComponent<Button>().onClick.AddPersistentListener(gear, "onClickOnGear");
            GameObject tutorial = Ui.Go("TutorialPannal", gui);
            for (int i = 0; i < 5; i++) Ui.Img("step" + i, tutorial.transform).SetActive(i == 0);
            tutorial.SetActive(false);
            GameObject adPanel = Ui.Img("watchAdPannal", gui);
            Ui.Btns(adPanel.transform, "btn_watchaddcontinue", "btn_watchaddfailed");
            adPanel.SetActive(false);

            GameContol g = control.AddComponent<GameContol>();
            g.Helthbar = health;
            g.SpedometerAncher = needle;
            g.levelCompleteAssets = finishAssets;
            g.ArrowSignLevelCOmplite = arrow;
            g.watchAdPannal = adPanel;
            g.TutorialPannal = tutorial;
            g.nightSkyBox = new Material("NightSkyBox");
            g.CoinGroups = new[] { coins };
            g.cutScenePrefab = cutScene;
            g.cutScene1Prefab = endCutScene;
            g.LevelAssets = levels;
            for (int i = 0; i < 4; i++)
            {
                Vehicle(levels[i].transform, breakers, barrier, i == 3);
                levels[i].SetActive(false);
            }
        }

        public static void RegisterResources()
        {
        }

        // The steering wheel, accelerator and brake, shared with the Ship scene.
        internal static void Controls(Transform gui)
        {
            GameObject wheel = Rect("SteeringWheel", gui);
            wheel.transform.position = new Vector3(200, 200, 0);
            SteeringWheel steer = wheel.AddComponent<SteeringWheel>();
            steer.UI_Element = wheel.AddComponent<Image>();
            Ui.Img("Wheel", wheel.transform);
            Ui.Img("Arrows", wheel.transform).GetComponent<Image>().enabled = false;
            Pedal("btn_accelerator", gui, 1100, ControllType.Accelerator);
            Pedal("btn_brake", gui, 950, ControllType.Brake);
        }

        static GameObject At(string name, Transform parent, float x, float y, float z)
        {
            GameObject go = Ui.Go(name, parent);
            go.transform.position = new Vector3(x, y, z);
            return go;
        }

        static GameObject Rect(string name, Transform parent)
        {
            GameObject go = new GameObject(name, typeof(RectTransform));
            go.transform.SetParent(parent, false);
            return go;
        }

        static BoxCollider Box(GameObject go, Vector3 size, bool trigger)
        {
            BoxCollider b = go.AddComponent<BoxCollider>();
            b.size = size;
            b.isTrigger = trigger;
            return b;
        }

        static void Pedal(string name, Transform gui, float x, ControllType type)
        {
            GameObject go = At(name, gui, x, 150, 0);
            go.AddComponent<Image>();
            AccelerationController a = go.AddComponent<AccelerationController>();
            a.controlType = type;
            EventTrigger t = go.AddComponent<EventTrigger>();
            foreach (EventTriggerType id in new[] { EventTriggerType.PointerDown, EventTriggerType.PointerUp })
            {
                EventTrigger.Entry e = new EventTrigger.Entry { eventID = id };
                e.callback.AddPersistentListener(a, id == EventTriggerType.PointerDown ? "onButtonDown" : "onButtonUp");
                t.triggers.Add(e);
            }
        }

        static void Vehicle(Transform level, Transform breakers, GameObject barrier, bool bonus)
        {
            // The rig follows the car and ShakeCamera shakes it; CameraShake jitters the camera inside it.
            GameObject rig = At("CameraRig", level, 0, 8, -30);
            CameraMove move = rig.AddComponent<CameraMove>();
            move.isShowAniomation = true;
            move.target_Transform = At("CameraTarget", level, 0, 4.5f, -8).transform;
            rig.AddComponent<CarCameraManager>().enabled = false;
            rig.AddComponent<ShakeCamera>();
            GameObject cam = Ui.Go("MainCamera", rig.transform);
            cam.tag = "MainCamera";
            cam.AddComponent<Camera>();
            cam.AddComponent<CameraClippingDevice>();
            cam.AddComponent<CameraShake>();
            GameObject v = At("Vehicle", level, 0, 0.5f, 0);
            v.tag = "player";
            v.AddComponent<Rigidbody>();
            Box(v, new Vector3(2.5f, 3, 10), false).center = new Vector3(0, 1.5f, 0);
            v.AddComponent<CarInputController>().target = v.AddComponent<CarController>();
            PlayerController p = v.AddComponent<PlayerController>();
            p.speedBreakersParent = breakers;
            p.LevelCompliteBarrier = barrier;
            if (bonus) v.AddComponent<BikeContoller>();
            GameObject check = Ui.Go("BusCheck", v.transform);
            check.transform.localPosition = new Vector3(0, -0.2f, 0);
            check.transform.localEulerAngles = new Vector3(90, 0, 0);
            check.AddComponent<CheckBusPosition>();
            Ui.Go("ParticleBurnoutSmoke", Ui.Go("Particles", v.transform).transform).AddComponent<ParticleSystem>();
        }

        static void AICar()
        {
            GameObject traffic = Ui.Go("Traffic", null);
            traffic.AddComponent<DeleteVehiclesinCutScene>();
            GameObject car = At("AICar", traffic.transform, -7, 0.5f, -20);
            car.AddComponent<Rigidbody>();
            Box(car, new Vector3(2, 2, 4), false).center = new Vector3(0, 1, 0);
            AICarController ai = car.AddComponent<AICarController>();
            ai.isUseWheelEffect = true;
            ai.isNeedmaxtorque = true;
            ai.maxSteerAngle = 30;
            ai.maxTorque = 300;
            ai.maxBreakTorque = 100;
            ai.turningSpeed = 5;
            ai.maxSpeed = 40;
            ai.minSpeed = 15;
            ai.rayDistance = 8;
            ai.maxReverseTorque = 200;
            ai.gameLoopTimeDelay = 0.2f;
            Transform wheels = Ui.Go("Wheels", car.transform).transform, colliders = Ui.Go("WheelColliders", car.transform).transform;
            WheelCollider[] wc = new WheelCollider[4];
            string[] w = { "fl", "fr", "bl", "br" };
            for (int i = 0; i < 4; i++)
            {
                Vector3 at = new Vector3(i % 2 == 0 ? -1 : 1, 0.5f, i < 2 ? 1.5f : -1.5f);
                Ui.Go(w[i], wheels).transform.localPosition = at;
                GameObject c = Ui.Go(w[i], colliders);
                c.transform.localPosition = at;
                wc[i] = c.AddComponent<WheelCollider>();
            }
            ai.frontLeft = wc[0];
            ai.frontRight = wc[1];
            ai.backLeft = wc[2];
            ai.backRight = wc[3];
            ai.sesnoresParentTransform = Ui.Go("Sensors", car.transform).transform;
            string[] s = { "Middle", "Left", "Right", "Left_Angle", "Right_Angle" };
            float[] sx = { 0, -1, 1, -1, 1 }, sy = { 0, 0, 0, -30, 30 };
            for (int i = 0; i < 5; i++)
            {
                Transform t = Ui.Go(s[i], ai.sesnoresParentTransform).transform;
                t.localPosition = new Vector3(sx[i], 1, 2.5f);
                t.localEulerAngles = new Vector3(0, sy[i], 0);
            }
            GameObject points = Ui.Go("WayPoints", null);
            points.AddComponent<WayPointManager>();
            float[] px = { -11, -7, -7, -7, -7, -7 }, pz = { 10, 80, 160, 240, 320, 400 };
            for (int i = 0; i < px.Length; i++) At("WayPoint", points.transform, px[i], 0, pz[i]);
            ai.wayPointParent = points.transform;
        }

        static AudioSource Sound(GameObject go, string clip)
        {
            AudioSource a = go.AddComponent<AudioSource>();
            // Unity makes an AudioClip with AudioClip.Create or loads it as an asset; here a clip
            // is made from a name alone.
            a.clip = new AudioClip(clip);
            return a;
        }

        static GameObject CutScene()
        {
            GameObject root = Ui.Go("CutScene", null);
            CutSceneManager c = root.AddComponent<CutSceneManager>();
            c.textToShow = "Run, the bus is leaving!";
            GameObject canvas = Ui.Go("Canvas", root.transform);
            c.textToShowText = Ui.Txt("txt_story", canvas.transform, "").GetComponent<Text>();
            Ui.Img("btn_skip", canvas.transform).AddComponent<Button>().onClick.AddPersistentListener(c, "skipButtonClicked");
            c.aiCars = Ui.Go("PoliceCars", root.transform);
            c.aiCars.SetActive(false);
            c.policeSoundDummyTransform = Ui.Go("PoliceSoundDummy", root.transform).transform;
            c.backgroundSoundDummyTransform = Ui.Go("BackgroundSoundDummy", root.transform).transform;
            c.dummyTransform = Ui.Go("FieldDummy", root.transform).transform;
            c.policeSound = Sound(c.policeSoundDummyTransform.gameObject, "POLICE_SIREN");
            c.backGroundSound = Sound(c.backgroundSoundDummyTransform.gameObject, "CUTSCENE_BG");
            c.typingSound = Sound(canvas, "TYPING");
            c.firstTargetDelay = 4;
            c.secondTargetDelay = 2;
            c.thirdTargetDelay = 3;
            c.fourthTargetDelay = 2;
            c.camViewField = 40;
            c.originalFieldvalue = 60;
            c.fieldDelay = 1;
            c.typeDelay = 0.05f;
            c.busMovingSpeed = 6;
            c.runningSpeed = 4;
            c.walkingSpeed = 1.5f;
            c.firstCameraTarget = At("CamTarget1", root.transform, 5, 3, 5).transform;
            c.secondCameraTarget = At("CamTarget2", root.transform, 5, 3, 15).transform;
            c.thirdCamTarget = At("CamTarget3", root.transform, -5, 3, 20).transform;
            c.fourthCamTarget = At("CamTarget4", root.transform, -5, 3, 30).transform;
            c.transitionEffect = Ui.Img("TransitionEffect", canvas.transform);
            c.transitionEffect.SetActive(false);
            c.firstTarget = At("CharacterTarget1", root.transform, 0, 0, 10).transform;
            c.secondTarget = At("CharacterTarget2", root.transform, 0, 0, 25).transform;
            c.characterTransform = At("Character", root.transform, 0, 0, 0).transform;
            c.characterAnimator = c.characterTransform.gameObject.AddComponent<Animator>();
            c.camTransform = At("CutSceneCamera", root.transform, 0, 3, -5).transform;
            c.camTransform.gameObject.AddComponent<Camera>();
            c.camTransform.gameObject.tag = "MainCamera";
            c.busTransform = At("Bus", root.transform, 3, 0, 25).transform;
            return root;
        }

        static GameObject EndCutScene()
        {
            GameObject root = Ui.Go("EndCutScene", null);
            EndCutSceneManager e = root.AddComponent<EndCutSceneManager>();
            e.textToShow = "The End";
            e.typeDelay = 0.05f;
            GameObject canvas = Ui.Go("Canvas", root.transform);
            e.textToShowText = Ui.Txt("txt_end", canvas.transform, "").GetComponent<Text>();
            e.typingSound = Sound(canvas, "TYPING");
            e.transitionEffect = Ui.Img("TransitionEffect", canvas.transform);
            e.transitionEffect.SetActive(false);
            e.logo = Ui.Img("Logo", canvas.transform);
            e.camTarget = Ui.Go("CamTargets", root.transform).transform;
            for (int i = 0; i < 3; i++) At("CamTarget" + i, e.camTarget, 2 * i, 3, 10 - 2 * i);
            e.girlTarget = Ui.Go("GirlTargets", root.transform).transform;
            At("GirlTarget0", e.girlTarget, 1, 0, 5);
            e.boyTarget = Ui.Go("BoyTargets", root.transform).transform;
            At("BoyTarget0", e.boyTarget, -1, 0, 5);
            At("BoyTarget1", e.boyTarget, -3, 0, 3);
            e.girlTransform = At("Girl", root.transform, 4, 0, 5).transform;
            e.girlAnimator = e.girlTransform.gameObject.AddComponent<Animator>();
            e.boyTransform = At("Boy", root.transform, -4, 0, 5).transform;
            e.boyAnimator = e.boyTransform.gameObject.AddComponent<Animator>();
            e.camParent = At("CamParent", root.transform, 0, 0, 5).transform;
            e.camTransform = At("EndCamera", root.transform, 0, 3, -5).transform;
            e.camTransform.gameObject.AddComponent<Camera>();
            return root;
        }
    }
}
