// Scene 1, the game, built in code as the scene file would hold it: the cave with the bed, the
// character's spot and bonfire, the sky and its stars, the ritual stone, the face, the painted
// wall, the hallway to the ending, the HUD and pause menu, and the managers that run the turns.
using System;
using System.Collections.Generic;
using System.Linq;
using Rewired.UI.ControlMapper;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using GrottoFunctions;
using static SceneKit;

static class GameScene
{
    static readonly int Library = LayerMask.NameToLayer("Library"), Fire = LayerMask.NameToLayer("Fire"),
        Npc = LayerMask.NameToLayer("NPC"), FaceLayer = LayerMask.NameToLayer("Face"), IgnoreRaycast = 2;

    public static void Build()
    {
        MainMenuScene.Persistent();
        Managers();
        Obj("Easy Save 3 Manager").Add<ES3AutoSaveMgr>();
        Obj("SaveLoadManager").Add<SaveLoadManager>();
        EventSystem eventSystem = Obj("EventSystem").Add<EventSystem>();
        eventSystem.gameObject.Add<Rewired.Integration.UnityUI.RewiredStandaloneInputModule>();

        // The player: body, camera and what the camera looks at.
        Transform bed = Obj("Bed", null, new Vector3(0, 1, 0)).transform;
        GameObject body = Obj("Player", null, bed.position);
        body.tag = "Player";
        body.Add<CharacterController>();
        FirstPersonController fpc = body.Add<FirstPersonController>();
        GameObject head = Obj("FPSCamera", body.transform);
        head.transform.localPosition = new Vector3(0, 0.6f, 0);
        Camera fpsCamera = head.Add<Camera>(c => c.depth = 1);
        head.tag = "MainCamera";
        head.Add<PostProcessLayer>();
        PlayerFocus focus = head.Add<PlayerFocus>(f => f.mCamera = fpsCamera);
        Obj("MovementTrigger", null, bed.position, IgnoreRaycast).Add<TutorialTrigger>().Set("m_movement", true).gameObject.Box(new Vector3(3, 3, 3), true);

        Transform canvas = Ui("HUD", null).Add<CanvasScaler>().transform;
        GameManager gm = Obj("GameManager").Add<GameManager>();
        gm.firstPersonController = fpc;
        gm.FPSCamera = fpsCamera;
        gm.Set("m_bedTransform", bed);
        gm.zoomSource = gm.gameObject.MakeAudio();
        gm.zoomClip = Art<AudioClip>("zoom");
        gm.zoomOutClip = Art<AudioClip>("zoom_out");

        Character(gm, focus, canvas);
        Sky(gm, canvas);
        Ritual(gm);
        Face(canvas);
        Paintings(canvas);
        Ending(gm, canvas);
        Hud(canvas);
        Pause(canvas, eventSystem);
        Effects();
    }

    // The character's spot, the conversation canvas, the bonfire and the narrative data.
    static void Character(GameManager gm, PlayerFocus focus, Transform hud)
    {
        var spawnPos = new Vector3(0, 0, 12);
        CharacterSpawnPoint spawn = Obj("CharacterSpawnPoint", null, spawnPos).Add<CharacterSpawnPoint>();
        foreach (EVENT_CHARACTERS c in Enum.GetValues(typeof(EVENT_CHARACTERS)))
            spawn.graphics.Add(new GraphicsPerCharacter { character = c, graphicPrefab = Graphics(c) });
        GameObject talker = Obj("Character", spawn.transform);
        talker.Add<Animator>();
        NarrativeCharacter character = talker.Add<NarrativeCharacter>();
        character.graphicsPivot = Obj("GraphicsPivot", talker.transform).transform;
        character.graphicsPivot.gameObject.SetActive(false);
        character.typeSpeed = 0.03f;
        character.fadeInCurve = AnimationCurve.Linear(0, 0, 1, 1);
        character.narrativeAudioSource = talker.MakeAudio();
        character.cdYes = Obj("Yes", talker.transform).Add<ChoiceDetector>(d => d.mCharacter = character);
        character.cdNo = Obj("No", talker.transform).Add<ChoiceDetector>(d => { d.mCharacter = character; d.yes = false; });
        character.cdYes.gameObject.Box(Vector3.one);
        character.cdNo.gameObject.Box(Vector3.one);
        GameObject bubble = Obj("ConversationCanvas", talker.transform, spawnPos + new Vector3(0, 2.5f, 0));
        bubble.Add<CameraFacingBillboard>();
        character.conversationText = Label("ConversationText", bubble.transform);
        focus.characterCanvasTransform = bubble.transform;
        spawn.characterObject = character;
        GameObject npcCollider = Obj("CharacterCollider", talker.transform, spawnPos + new Vector3(0, 1.5f, 0), Npc);
        spawn.conversationCollider = npcCollider.Box(new Vector3(2, 3, 2), false, false);
        Obj("TalkSpot", null, new Vector3(0, 1, 5));
        Obj("ReminderTrigger", null, new Vector3(0, 1, 5), IgnoreRaycast).Add<QuestionReminderTrigger>().gameObject.Box(new Vector3(8, 3, 8), true);
        GameObject npcTutorial = Obj("NpcTutorialTrigger", null, new Vector3(0, 1, 6), IgnoreRaycast);
        npcTutorial.Add<TutorialTrigger>().Set("m_npc", true);
        gm.Set("m_npcTutorialTrigger", npcTutorial.Box(new Vector3(6, 3, 4), true, false));

        GameObject bonfire = Obj("Bonfire", null, new Vector3(4, 0.5f, 8), Fire);
        bonfire.Box(Vector3.one);
        SceneAnimations anims = Obj("SceneAnimations").Add<SceneAnimations>();
        anims.bonfireAnimator = bonfire.Add<Animator>();
        anims.torchlightAnimator = Obj("Torchlight", null, new Vector3(0, 2, 20)).Add<Animator>();
        anims.bonefireAudioSource = bonfire.MakeAudio();
        anims.bonefireLoop = Obj("BonfireLoop", bonfire.transform).MakeAudio("bonfire_loop");
        anims.bonefireLoop.loop = true;
        anims.bonefireStart = Art<AudioClip>("bonfire_start");

        NarrativeManager narrative = Obj("NarrativeManager").Add<NarrativeManager>();
        narrative.testList = Resources.Load<ScriptableEventList>("Events/start_list");
        narrative.chiefFinalEvent = Resources.Load<ScriptableEvent>("Events/EN/final/final_chief_EN");
        narrative.townFinalEvent = Resources.Load<ScriptableEvent>("Events/EN/final/final_town_EN");
        narrative.warriorFinalEvent = Resources.Load<ScriptableEvent>("Events/EN/final/final_warrior_EN");
        narrative.canvasText = bubble.GetComponent<CameraFacingBillboard>();
        Transform scores = Ui("Scores", hud).transform;
        foreach (string name in new[] { "m_chiefScoreText", "m_warriorScoreText", "m_townScoreText" })
            narrative.Set(name, Ui(name, scores).Add<Text>());
    }

    // A character's look: a mesh, its voice, text colour and avatar.
    static GameObject Graphics(EVENT_CHARACTERS c)
    {
        return EngineHost.Asset(() =>
        {
            GameObject g = Obj("Graphics_" + c);
            g.MakeRenderer().sharedMaterials = new[] { Mat() };
            g.Add<ActorVoice>(v =>
            {
                v.voiceClip = Art<AudioClip>("voice_" + c);
                v.textColor = new Color(0.5f + (int)c % 2 * 0.5f, 0.5f + (int)c % 3 * 0.25f, 1f);
                v.avatar = Art<Sprite>("avatar_" + c);
            });
            return g;
        });
    }

    // The sky trigger, the stars and the camera that zooms into them.
    static void Sky(GameManager gm, Transform hud)
    {
        GameObject trigger = Obj("StarTrigger", null, new Vector3(0, 1, -6), IgnoreRaycast);
        trigger.Box(new Vector3(4, 3, 4), true);
        trigger.Add<StarCollider>()
            .Set("m_light", Obj("SkyLight", trigger.transform).Add<Light>(l => l.enabled = false))
            .Set("m_godrays", Obj("SkyGodRays", trigger.transform))
            .Set("m_skyPlane", Obj("SkyPlane", trigger.transform).transform)
            .Set("m_smallGodRays", Obj("SmallGodRays", trigger.transform));
        Obj("SkySpot", null, new Vector3(0, 1, -6));
        Obj("Sky", null, new Vector3(2.78f, 13.64f, -21.73f));

        Transform origin = Obj("StarsOrigin").transform, destiny = Obj("StarsDestiny", null, new Vector3(0, 2, -8)).transform;
        destiny.rotation = Quaternion.Euler(-30, 180, 0);
        GameObject cam = Obj("StarsCamera");
        cam.tag = "MainCamera";
        cam.Add<Camera>();
        CameraLerper lerper = cam.Add<CameraLerper>(l => { l.origin = origin; l.destiny = destiny; });
        SimplelMouseLook look = cam.Add<SimplelMouseLook>(m => { m.mCamera = cam.transform; m.midAngleStars = new Vector3(-30, -180, 0); });
        PlayerView view = cam.Add<PlayerView>();
        gm.Set("m_playerView", view);
        gm.zoomCameraStars = Obj("StarsZoom").Add<ZoomCameraManager>(z => { z.lerper = lerper; z.mouseLook = look; z.zoomBackCurve = AnimationCurve.Linear(0, 0, 1, 1); });

        Transform sky = Obj("Stars").transform;
        int index = 0;
        var places = (from pitch in new[] { 20f, 30f, 40f } from yaw in new[] { 168f, 180f, 192f } select (pitch, yaw)).Append((50f, 180f));
        foreach (var (pitch, yaw) in places)
        {
            GameObject star = Obj("Star" + (index + 1), sky, destiny.position + Quaternion.Euler(-pitch, yaw, 0) * Vector3.forward * 15);
            star.transform.rotation = Quaternion.Euler(-pitch, yaw, 0);
            star.Add<SphereCollider>(s => s.radius = 0.6f);
            Obj("Sprite", star.transform).Add<SpriteRenderer>();
            star.Add<Star>(s => { s.selectedParticles = Obj("Particles", star.transform).Add<ParticleSystem>(); s.UnselectedColor = Color.gray; }).Set("m_index", index++);
        }
        GameObject delete = Obj("DeleteStars", sky, destiny.position + Quaternion.Euler(-10, 198, 0) * Vector3.forward * 15);
        delete.Add<SphereCollider>(s => s.radius = 0.6f);
        delete.Add<SpriteRenderer>();
        delete.Add<StarsDeleteButton>(d =>
        {
            d.xButton = Obj("X", delete.transform);
            d.selectedParticles = Obj("Particles", delete.transform).Add<ParticleSystem>();
            d.normalSprite = Art<Sprite>("delete");
            d.hoveredSprite = Art<Sprite>("delete_hovered");
        });

        StarsManager stars = Obj("StarsManager").Add<StarsManager>();
        stars.starRules = Resources.Load<ScriptableStarRules>("StarRules/star_rules");
        stars.edgePrefab = EngineHost.Asset(() =>
        {
            GameObject edge = Obj("Edge");
            Obj("Particles", edge.transform).Add<ParticleSystem>();
            return edge.Add<Edge>(e => e.mLine = edge.Add<LineRenderer>());
        });
        stars.starsAudioSource = stars.gameObject.MakeAudio();
        stars.linkClips = new[] { Art<AudioClip>("link") };
        stars.loneStarClips = new[] { Art<AudioClip>("lone_star") };
        stars.contelationClip = Art<AudioClip>("constellation");
        stars.newContelationClip = Art<AudioClip>("new_constellation");
        stars.deleteConstelationClip = Art<AudioClip>("delete_constellation");
        stars.mouseOverStarClip = Art<AudioClip>("star_over");
        stars.ParticleSystem = Obj("ConstellationParticles", sky).Add<ParticleSystem>();
        stars.starsLight = Obj("StarsManagerLight", sky).Add<Light>();
        stars.canvasGroup = Ui("StarLabels", hud).Add<CanvasGroup>();
        foreach (string label in new[] { "cycleSize3Label", "cycleSize4Label", "cycleSize5Label", "cycleSize6Label", "cycleSize7Label", "lineSize3Label", "lineSize4Label", "lineSize5Label", "lineSize6Label" })
            stars.Set(label, Ui(label, stars.canvasGroup.transform).Add<Text>());
        stars.Set("m_equipedCombo", MakeImage("EquipedCombo", hud, Color.white));
        GameObject starText = Ui("StarText", hud);
        stars.starText = starText.Add<StarText>(t =>
        {
            t.text = Ui("Name", starText.transform).Add<Text>();
            t.image = MakeImage("Icon", starText.transform, Color.white);
            t.rectTransform = (RectTransform)starText.transform;
        });
        Obj("StarsLight").Add<Light>().gameObject.Add<StarsLight>();
        Obj("Distortion").Add<DistortionController>(d =>
        {
            d.filter = Obj("Filter", d.transform).MakeRenderer();
            d.icon = Obj("Icon", d.transform).Add<SpriteRenderer>(r => r.sharedMaterial = Mat());
        });
        GodRaysController rays = Obj("GodRays").Add<GodRaysController>();
        rays.dust = Obj("Dust", rays.transform).Add<ParticleSystem>();
        rays.rays = Obj("Rays", rays.transform).MakeRenderer();
    }

    // The ritual spot, the stone and its bones, and the camera that zooms onto them.
    static void Ritual(GameManager gm)
    {
        GameObject trigger = Obj("RitualTrigger", null, new Vector3(6, 1, -2), IgnoreRaycast);
        trigger.Box(new Vector3(3, 3, 3), true);
        trigger.Add<BonesRitualCollider>()
            .Set("m_light", Obj("RitualLight", trigger.transform).Add<Light>())
            .Set("m_godrays", Obj("RitualGodRays", trigger.transform))
            .Set("m_skyPlane", Obj("RitualPlane", trigger.transform).transform);
        Obj("RitualSpot", null, new Vector3(6, 1, -2));
        GameObject stone = Obj("RitualStone", null, new Vector3(5.04f, 0, -3.66f));

        Transform origin = Obj("RitualOrigin").transform, destiny = Obj("RitualDestiny", null, stone.transform.position + new Vector3(0, 2, 0)).transform;
        destiny.rotation = Quaternion.Euler(90, 0, 0);
        GameObject cam = Obj("RitualCamera");
        cam.SetActive(false);
        cam.Add<Camera>();
        cam.Add<PlayerViewRitual>();
        CameraLerper lerper = cam.Add<CameraLerper>(l => { l.origin = origin; l.destiny = destiny; });
        ZoomCameraManager zoom = Obj("RitualZoom").Add<ZoomCameraManager>(z => { z.isRitual = true; z.lerper = lerper; z.zoomBackCurve = AnimationCurve.Linear(0, 0, 1, 1); });
        gm.zoomCameraRitual = zoom;

        BoneLauncher bones = stone.Add<BoneLauncher>();
        bones.bones = Enumerable.Range(1, 3).Select(i =>
        {
            GameObject bone = Obj("Bone" + i, stone.transform);
            bone.Add<Rigidbody>();
            bone.MakeRenderer(false);
            return bone;
        }).ToArray();
        bones.blackFade = Obj("BlackFade", stone.transform).MakeRenderer();
        bones.icon = Obj("Icon", stone.transform).MakeRenderer();
        bones.textFilter = Obj("TextFilter", stone.transform).MakeRenderer();
        bones.rock = Obj("Rock", stone.transform).MakeRenderer();
        bones.predictionText = Obj("ProphecyText", stone.transform).Add<TextMeshPro>();
        GameObject flame = Obj("Flame", stone.transform);
        bones.lightController = flame.Add<LightIntensityModifier>(l => { l.light = flame.Add<Light>(); l.flame = flame; });
        bones.audioSource = stone.MakeAudio();
        foreach (string clip in new[] { "bonesOnTable", "bonesThrow", "profhecy", "fadeSound", "prophecyOut" })
            bones.Set(clip, Art<AudioClip>(clip));
        // The mixer and its snapshots are built here with constructors and a settable audioMixer.
        // In Unity, AudioMixer and AudioMixerSnapshot have no public constructors, and a
        // snapshot's audioMixer property can only be read.
        bones.mixer = GameSettings.Instance ? GameSettings.Instance.audioMixer : new AudioMixer();
        bones.snapshots = new[] { new AudioMixerSnapshot { name = "Normal", audioMixer = bones.mixer }, new AudioMixerSnapshot { name = "Prophecy", audioMixer = bones.mixer } };
        bones.prophecies_EN = bones.prophecies = Resources.Load<ProphecyList>("Prophecies/prophecies_EN");
        bones.prophecies_ES = Resources.Load<ProphecyList>("Prophecies/prophecies_ES");
        bones.zoomCamera = zoom;
    }

    // The face far down the cave, facing the player's side.
    static void Face(Transform hud)
    {
        GameObject face = Obj("Face", null, new Vector3(30, 2, 0), FaceLayer);
        face.Box(new Vector3(1, 3, 3));
        face.Add<Animator>();
        face.MakeRenderer(false);
        Transform dot = Obj("FaceDotOrigin", face.transform).transform;
        dot.rotation = Quaternion.Euler(0, -90, 0);
        face.Add<FaceManager>(f =>
        {
            f.eventsList_EN = f.eventsList = Resources.Load<FaceEventsList>("Face/face_EN");
            f.eventsList_ES = Resources.Load<FaceEventsList>("Face/face_ES");
            f.text = Label("FaceText", hud);
            f.dotOrigin = dot;
            f.Set("humSource", face.MakeAudio()).Set("voiceSource", face.MakeAudio());
            f.voiceClips = new[] { Art<AudioClip>("face_voice_1"), Art<AudioClip>("face_voice_2") };
            f.hummClip = Art<AudioClip>("hum");
            f.badumClip = Art<AudioClip>("badum");
        });
        Obj("FaceSpot", null, new Vector3(10, 1, 0));
    }

    // One painting per constellation on the wall, with the description they show.
    static void Paintings(Transform hud)
    {
        LibaryPaintingManager manager = Obj("Library").Add<LibaryPaintingManager>();
        int i = 0;
        foreach (COMBOS combo in Enum.GetValues(typeof(COMBOS)))
        {
            GameObject p = Obj("Painting_" + combo, manager.transform, new Vector3(-8, 2 + (i % 2) * 1.5f, -12 + i++), Library);
            foreach (string child in new[] { "Frame", "Fill", "Line" }) Obj(child, p.transform);
            string name = combo.ToString().ToLowerInvariant().Replace('_', ' ');
            p.Multilanguage<PaintingTitle>("The constellation of the " + name + ".", "La constelación: " + name + ".");
            p.Add<LibraryPainting>(l => { l.constellation = combo; l.mCollider = p.Box(new Vector3(0.2f, 1, 0.9f)); l.mCanvasGroup = p.Add<CanvasGroup>(); });
        }
        Obj("LibrarySpot", null, new Vector3(-4, 1, 0));
        foreach (string field in new[] { "m_constellationDescription", "m_constellationDescriptionOutline" })
        {
            TextMeshProUGUI text = Label(field == "m_constellationDescription" ? "ConstellationDescription" : "ConstellationDescriptionOutline", hud);
            text.color = new Color(1, 1, 1, 0);
            text.gameObject.Add<ConstellationDescription>();
            manager.Set(field, text);
        }
    }

    // The hallway behind the cloth: lights, the battle, the credits and the triggers that start them.
    static void Ending(GameManager gm, Transform hud)
    {
        gm.hallwayLights = new[] { Obj("HallwayLight1", null, new Vector3(0, 3, 25)).Add<Light>(), Obj("HallwayLight2", null, new Vector3(0, 3, 35)).Add<Light>() };
        gm.cloth = Obj("Cloth", null, new Vector3(0, 1, 18));
        Obj("battle", null, new Vector3(0, 1, 60)).MakeAudio("battle").Set("m_PlayOnAwake", false).loop = true;
        LampManager lamps = Obj("Lamps").Add<LampManager>();
        lamps.doorLights = new[] { Obj("DoorLamp", lamps.transform).transform };
        lamps.doorPointLights = new[] { Obj("DoorLight", lamps.transform).Add<Light>() };
        lamps.doorPointLights[0].gameObject.Add<PointLightBlink>();
        Obj("CreditTrigger", null, new Vector3(0, 1, 30), IgnoreRaycast).Add<CreditTrigger>().gameObject.Box(new Vector3(4, 3, 2), true);
        Obj("FadeSetter", null, new Vector3(0, 1, 45)).Add<FadeSetter>(f => f.transform.rotation = Quaternion.Euler(0, 180, 0));
        Obj("EndCollider", null, new Vector3(0, 1, 55), IgnoreRaycast).Add<EndCollider>().gameObject.Box(new Vector3(4, 3, 2), true);
        GameObject credits = Ui("Credits", hud);
        credits.Add<CreditsManager>();
        credits.Add<BoxCollider2D>(b => b.size = new Vector2(100, 100));
        Label("CreditsText", credits.transform, "Thanks for playing");
        Ui("CreditsFrame", hud).Add<BoxCollider2D>(b => { b.size = new Vector2(100, 300); b.isTrigger = true; });
        gm.Set("m_fade", MakeImage("Fade", hud, new Color(0, 0, 0, 0)));
        gm.Set("m_gameLogo", MakeImage("GameLogo", hud, new Color(1, 1, 1, 0)));
        Obj("DayLight").Add<Light>().gameObject.Add<DayLightController>();
    }

    // The cursor, the tutorial message and the question reminder.
    static void Hud(Transform hud)
    {
        Image cursor = MakeImage("Cursor", hud, Color.white);
        cursor.sprite = Art<Sprite>("cursor");
        cursor.gameObject.Add<MouseCursor>(m => { m.defaultSprite = cursor.sprite; m.Set("noFlagsColor", Color.white).Set("flagsColor", Color.yellow); });

        TutorialManager tutorial = Obj("TutorialManager").Add<TutorialManager>();
        tutorial.m_message = Label("TutorialMessage", hud);
        foreach (var line in Tutorial.Lines) tutorial.Set(line.Key, line.Value);

        GameObject reminder = Ui("QuestionReminder", hud);
        QuestionReminderUI ui = reminder.Add<QuestionReminderUI>();
        ui.questionReminder = Label("ReminderText", reminder.transform);
        ui.questionReminder.gameObject.Add<AnimatedUI>(SlideIn);
        ui.avatarImage = MakeImage("Avatar", reminder.transform, Color.white);
        ui.avatarAnimation = ui.avatarImage.gameObject.Add<AnimatedUI>(SlideIn);
        ui.keyboard = MakeImage("KeyboardPrompt", reminder.transform, Color.white);
        ui.gamepad = MakeImage("GamepadPrompt", reminder.transform, Color.white);
    }

    // An AnimatedUI's Y curve: off screen below at 0, in view at 1.
    static void SlideIn(AnimatedUI ui) { ui.Set("yPosition", AnimationCurve.Linear(0, -0.5f, 1, 0.1f)).Set("useYAnimation", true); }

    // The pause menu, its options and the control mapper.
    static void Pause(Transform hud, EventSystem eventSystem)
    {
        PauseMenuFunctions pause = Obj("PauseMenuFunctions").Add<PauseMenuFunctions>();
        GameObject root = Ui("Pause menu", hud), main = Ui("Main panel", root.transform), options = Ui("Options title", root.transform), check = Ui("Check exit", root.transform);
        ControlMapper mapper = Obj("ControlMapper").Add<ControlMapper>();
        foreach (string label in new[] { "Move forward", "Move backwards", "Move left", "Move right" })
        {
            TextMeshProUGUI text = Label(label, mapper.transform, label);
            text.gameObject.Add<LenguageBruteForceSetter>(s => s.textMesh = text);
        }
        ControlMapperOpenner opener = mapper.gameObject.Add<ControlMapperOpenner>(o =>
        {
            o.controlMapper = mapper;
            o.englishData = ScriptableObject.CreateInstance<ControlMapper.LanguageData>();
            o.spanishData = ScriptableObject.CreateInstance<ControlMapper.LanguageData>();
            o.englishData.name = "English";
            o.spanishData.name = "Spanish";
        });

        pause.first = MakeButton("Resume", main.transform, "Resume", "Continuar", pause.ResumeGame);
        MakeButton("Options", main.transform, "Options", "Opciones", () => { main.SetActive(false); options.SetActive(true); pause.Options(); });
        MakeButton("Controls", main.transform, "Controls", "Controles", opener.Open);
        MakeButton("Exit to menu", main.transform, "Exit to menu", "Salir al menú", () => { main.SetActive(false); check.SetActive(true); pause.ExitToMenu(); });
        pause.SFX = MakeSlider("SFX", options.transform, pause.OnSFXVolumeValueChange);
        pause.Music = MakeSlider("Music", options.transform, pause.OnMusicVolumeValueChange);
        pause.Master = MakeSlider("Master", options.transform, pause.OnMasterVolumeValueChange);
        pause.Mouse = MakeSlider("Mouse", options.transform, pause.OnMouseValueChange);
        MakeButton("Back", options.transform, "Back", "Volver", () => { pause.OnBackOptions(); options.SetActive(false); main.SetActive(true); });
        MakeButton("Yes", check.transform, "Yes", "Sí", pause.OnYes);
        MakeButton("No", check.transform, "No", "No", () => { check.SetActive(false); main.SetActive(true); pause.OnNo(); });

        pause.controlMapper = mapper;
        pause.menuRoot = root;
        pause.eventSystem = eventSystem;
        pause.mainPanel = main;
        pause.checkExit = check;
        pause.defaultMain = pause.first;
        pause.defaultOptions = pause.SFX;
        pause.defaultCheck = check.GetComponentInChildren<Button>(true);
    }

    // The post-processing volume with the game's custom effects and the chromatic aberration.
    static void Effects()
    {
        PostProcessVolume volume = Obj("PostProcessVolume").Add<PostProcessVolume>();
        volume.isGlobal = true;
        volume.profile = ScriptableObject.CreateInstance<PostProcessProfile>();
        volume.profile.AddSettings<ChromaticAberration>();
        volume.profile.AddSettings<TwirlFX>();
        volume.profile.AddSettings<SuctionFX>();
        volume.profile.AddSettings<DrunkFX>();
        volume.profile.AddSettings<CustomColorFadeFX>();
        volume.profile.AddSettings<PosterizeFX>();
    }

    static void Managers()
    {
        AudioSource music = Obj("MusicManager").MakeAudio("loop_music");
        music.loop = true;
        music.volume = 0;
        music.gameObject.Add<MusicManager>(m => { m.loopMusic = Art<AudioClip>("loop_music"); m.finalMusic = Art<AudioClip>("final_music"); });
        Obj("WaterManager").Add<WaterManager>();
        ReflectionProbeManager probes = Obj("ReflectionProbes").Add<ReflectionProbeManager>();
        foreach (string name in new[] { "main", "wall1", "wall2" })
        {
            GameObject p = Obj(name, probes.transform);
            ReflectionProbe probe = p.Add<ReflectionProbe>();
            probes.Set(name, p.Add<ReflectionProbeController>(c => c.target = probe));
            p.Add<ReflectionProbeBehaviour>(b => { b.target = p; b.probe = probe; });
        }
    }
}
