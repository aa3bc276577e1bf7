// The example host's village level, "asdf": rooms of connected path nodes, camera positions, the doors between
// the rooms, every character, the florins and the scene effects.
using System.Collections.Generic;
using UnityEngine;

public static partial class Levels
{
	// name, position, the nodes it connects to
	static readonly string[][] sNodes =
	{
		new[] { "StartNode", "0 0 0", "VGH-VanGoghRoomBed", "VGH-VanGoghRoomWindow" },
		new[] { "VGH-VanGoghRoomBed", "3 0 -1", "VGH-VanGoghRoomDoor" },
		new[] { "VGH-VanGoghRoomWindow", "2 0 4", "VGH-VanGoghRoomDoor" },
		new[] { "VGH-VanGoghRoomDoor", "6 0 0" },
		new[] { "VGH-Entry1", "100 0 0", "VGH-Entry1ToRoom", "VGH-Entry1ToEntry2", "VGH-Entry1ToGarden", "VGH-Entry1ToVillage" },
		new[] { "VGH-Entry1ToRoom", "96 0 0" },
		new[] { "VGH-Entry1ToEntry2", "104 0 -3" },
		new[] { "VGH-Entry1ToGarden", "104 0 3" },
		new[] { "VGH-Entry1ToVillage", "100 0 6" },
		new[] { "VGH-Entry2", "200 0 0", "VGH-Entry2Door" },
		new[] { "VGH-Entry2Door", "196 0 0" },
		new[] { "VGH-Garden3", "300 0 0" },
		new[] { "VillageGate", "400 0 0", "VillageSquare" },
		new[] { "VillageSquare", "405 0 0", "VillageChurchPath" },
		new[] { "VillageChurchPath", "410 0 0" },
		new[] { "VGC-Church", "500 0 0", "VGC-ChurchDoor" },
		new[] { "VGC-ChurchDoor", "496 0 0" },
		new[] { "VGC-Grave", "600 0 0" },
	};

	// door, the node it is walked to, the camera position it fades to, the node it leads to
	static readonly string[][] sDoors =
	{
		new[] { "VGH-VanGoghRoomToVGH-Entry1", "VGH-VanGoghRoomDoor", "VGH-Entry1CamPos", "VGH-Entry1ToRoom" },
		new[] { "VGH-Entry1ToVGH-VanGoghRoom", "VGH-Entry1ToRoom", "VGH-VanGoghRoomCamPos", "VGH-VanGoghRoomDoor" },
		new[] { "VGH-Entry1ToVGH-Entry2", "VGH-Entry1ToEntry2", "VGH-Entry2CamPos", "VGH-Entry2Door" },
		new[] { "VGH-Entry2ToVGH-Entry1", "VGH-Entry2Door", "VGH-Entry1CamPos", "VGH-Entry1ToEntry2" },
		new[] { "VGH-Entry1ToVGH-Garden3", "VGH-Entry1ToGarden", "VGH-Garden3CamPos", "VGH-Garden3" },
		new[] { "VGH-Garden3ToVGH-Entry1", "VGH-Garden3", "VGH-Entry1CamPos", "VGH-Entry1ToGarden" },
		new[] { "VGH-Entry1ToVillage", "VGH-Entry1ToVillage", "VillageCamPos", "VillageGate" },
		new[] { "VillageToVGH-Entry1", "VillageGate", "VGH-Entry1CamPos", "VGH-Entry1ToVillage" },
		new[] { "VillageToVGC-Church", "VillageChurchPath", "VGC-ChurchCamPos", "VGC-ChurchDoor" },
		new[] { "VGC-ChurchToVillage", "VGC-ChurchDoor", "VillageCamPos", "VillageChurchPath" },
		new[] { "VGC-ChurchToVGC-Grave", "VGC-Church", "VGC-GraveCamPos", "VGC-Grave" },
		new[] { "VGC-GraveToVGC-Church", "VGC-Grave", "VGC-ChurchCamPos", "VGC-Church" },
	};

	/// <summary>
	/// Each entry is a name and an x, split at the space; every position is made at (x, 5, -10) and
	/// pitched 20 degrees, e.g. "VillageCamPos 400" at (400, 5, -10). Rooms lie 100 apart in x,
	/// like their nodes.
	/// </summary>
	static readonly string[] sCamPositions =
	{
		"VGH-VanGoghRoomCamPos 0", "VGH-VanGoghRoomFINALCamPos 2", "VGH-Entry1CamPos 100", "VGH-Entry2CamPos 200",
		"VGH-Garden3CamPos 300", "VillageCamPos 400", "VGC-ChurchCamPos 500", "VGC-GraveCamPos 600", "FinalCamPos 700",
	};

	static void Village()
	{
		Texture2D black = Tex("Black");
		// Inventory textures registered for lookups by name through Resources.
		Resources.Register("Inventory_StackOpen", Tex("Inventory_StackOpen"));
		Resources.Register("Inventory_StackBook", Tex("Inventory_StackBook"));
		Resources.Register("Inventory_StackBook2", Tex("Inventory_StackBook2"));

		// The camera starts where VGH-VanGoghRoomCamPos is made: x 0, y 5, z -10, pitch 20.
		Camera main = MainCamera(0, 5, -10, 20);
		GameUIScript ui = main.gameObject.AddComponent<GameUIScript>();
		ui.BoxGUIStyle = Style("Box");
		ui.LabelGUIStyle = Style("Label");
		ui.ButtonGUIStyle = Style("Button");
		ui.FullScreenButtonGUIStyle = Style("FullScreen");
		ui.InventoryButtonStyle = Style("Inventory", Tex("InventoryButton"));
		ui.InventoryButtonStyle.hover.background = Tex("InventoryButtonHover");
		ui.InventoryStackStyle = Style("InventoryStack");
		ui.InventoryStackScale = 2;
		ui.InventoryPopupStyle = Style("InventoryPopup");
		ui.RiddleTextBoxStyle = Style("RiddleTextBox");
		ui.m_StartUpGUIContent = Style("StartUp", Tex("StartUpPicture"));
		CameraScript cs = main.gameObject.AddComponent<CameraScript>();
		cs.FadeTexture = black;
		cs.FlorinPickupSound = Clip("FlorinPickup", 0.5f);
		// Two more cameras at the main camera's place; the perspective one gets
		// PlaneCaptureTexture at the end.
		Make("Main OverlayCamera", 0, 5, -10).AddComponent<Camera>();
		GameObject perspective = Make("Main PerspectiveCamera", 0, 5, -10);
		perspective.AddComponent<Camera>();

		Dictionary<string, PathNode> nodes = new Dictionary<string, PathNode>();
		// The first pass makes every node, so the second can link to nodes listed later.
		foreach (string[] n in sNodes)
		{
			nodes[n[0]] = Make(n[0], 0, 0, 0).AddComponent<PathNode>();
			nodes[n[0]].transform.position = Vector(n[1]);
		}
		foreach (string[] n in sNodes)
		{
			for (int i = 2; i < n.Length; i++)
			{
				// Each link is added both ways: StartNode lists VGH-VanGoghRoomBed, so the bed
				// node gets StartNode back. A pair listed in both rows would be linked twice.
				nodes[n[0]].m_Connections.Add(nodes[n[i]]);
				nodes[n[i]].m_Connections.Add(nodes[n[0]]);
			}
		}
		// Camera positions are made before the doors, which find them by name.
		foreach (string c in sCamPositions)
		{
			string[] p = c.Split(' ');
			GameObject camPos = Make(p[0], float.Parse(p[1]), 5, -10);
			camPos.transform.rotation = Quaternion.Euler(20, 0, 0);
			camPos.AddComponent<CamPosScript>();
		}
		foreach (string[] d in sDoors)
		{
			PathNode target = nodes[d[1]];
			// Each door stands at its walk-to node's x and z, one unit up.
			GameObject door = Make(d[0], target.transform.position.x, 1, target.transform.position.z);
			ButtonScript b = door.AddComponent<ButtonScript>();
			b.TargetNode = target;
			// A name that isn't found gives a null CamPos, and ButtonScript then does nothing on
			// arrival.
			b.CamPos = GameObject.Find(d[2]);
			// After the fade, ButtonScript's EnterNextRoom puts the player on this node.
			b.NextRoomNode = nodes[d[3]];
		}

		AudioSource ambient = Source(Make("Ambient", 0, 0, 0), Clip("VillageAmbient", 300));
		ambient.Play();
		// A source without a clip, shared by both endings, which get their voice-over clips below.
		AudioSource voiceOver = Source(Make("VoiceOver", 0, 0, 0), null);
		// FinalVincent and FinalDad are made before Ending, which finds them by name.
		Shown("FinalVincent", 1, 0, 3);
		Shown("FinalDad", 2, 0, 3);

		// The father at home, shown after Theo's game; he ends the story.
		GameObject father = Make("InvisibleFatherMesh", 102, 0, 2);
		NPC_Stupid ending = Npc<NPC_Stupid>(father);
		Ending(ending, black, ambient, voiceOver);
		ui.m_NPC_StupidSript = ending;
		// The father is set up while active and then switched off with his children; PlayerScript
		// and NPC_Theo hold him by reference.
		father.SetActiveRecursively(false);

		GameObject player = Make("Player", 0, 0, 0);
		PlayerScript ps = player.AddComponent<PlayerScript>();
		ps.InvisibleFatherMesh = father;
		GameObject playerMesh = Make("VincentMesh", 0, 0, 0, player);
		// Both clips go onto one Animation on the mesh.
		Anim(playerMesh, "idle", 2);
		Anim(playerMesh, "run", 0.8f);

		Npc<NPC_Test>(Make("NPC_Test", 403, 0, 3));
		// A second NPC_Stupid, in the village, with its initial dialog on and the same ending set
		// up.
		NPC_Stupid late = Npc<NPC_Stupid>(Make("NPC_Stupid", 398, 0, 2));
		late.ShowInitialDialog = true;
		Ending(late, black, ambient, voiceOver);
		Npc<NPC_Teacher>(Make("Teacher", 202, 0, 2));
		Npc<NPC_Anna>(Make("Anna", 101, 0, 2));
		// The church music source stands in the church room and isn't started here.
		Npc<NPC_Father>(Make("Father", 502, 0, 2)).CurchAtGraveMusic = Source(Make("ChurchMusic", 500, 0, 0), Clip("ChurchMusic", 60));
		Npc<NPC_Book>(Make("Book", 1, 1, 3)).ClickSound = Clip("BookPickup", 0.5f);
		Npc<NPC_Theo>(Make("Theo", 302, 0, 2)).InvisibleFatherMesh = father;
		Npc<NPC_Grave>(Make("Grave", 602, 0, 2));
		Npc<NPC_GraveRiddle>(Make("GraveRiddle", 603, 0, 2));
		Npc<NPC_Riddle1>(Make("Riddle1", 402, 0, 2));
		Npc<NPC_Riddle2>(Make("Riddle2", 404, 0, 2));
		Npc<NPC_Riddle3>(Make("Riddle3", 406, 0, 2));
		Npc<NPC_Riddle5>(Make("Riddle5", 408, 0, 2));
		Npc<NPC_FlorinTutorial>(Make("FlorinTutorial", 4, 0, 1)).ClickSound = Clip("Click", 0.2f);
		// Florin1 to Florin4, one per room from x 105 to 405, each a unit higher than the last:
		// Florin2 is at (205, 2, 1).
		for (int i = 1; i <= 4; i++)
		{
			GameObject florin = Make("Florin" + i, i * 100 + 5, i, 1);
			Npc<NPC_Florin>(florin);
			Anim(florin, "pickup", 1);
		}
		for (int i = 1; i <= 8; i++)
		{
			// Lithograph1 to Lithograph8 line the entry room from x 96 to 103; each highlight
			// plane sits 0.1 in front, at z 4.9.
			GameObject lithograph = Make("Lithograph" + i, 95 + i, 2, 5);
			lithograph.AddComponent<MeshRenderer>();
			LithographButtonScript l = lithograph.AddComponent<LithographButtonScript>();
			l.HighlightPlane = Shown("Lithograph" + i + "Highlight", 95 + i, 2, 4.9f);
			l.HighlightTexture = Tex("LithographHighlight");
			l.LithographIndex = i;
			lithograph.AddComponent<NPC_Lithograph>();
		}

		ChangeSkyScript sky = Shown("Sky", 0, 50, 0).AddComponent<ChangeSkyScript>();
		sky.m_DayTexture = Tex("DaySky");
		sky.m_NightTexture = Tex("NightSky");
		GameObject window = Shown("ChurchWindow", 500, 4, 5);
		// The glow script is pointed at its own object.
		window.AddComponent<GlowScript>().m_Object = window;
		Shown("River", 400, 0, 10).AddComponent<UVScrollScript>();
		Shown("Flowers", 300, 0, 4).AddComponent<SetColorScript>().color = new Color(1, 0.9f, 0.2f);
		GameObject cow = Shown("Cow", 410, 0, 8);
		Anim(cow, "idle", 10);
		cow.AddComponent<RandomAnimationTimeScript>();
		GameObject mill = Shown("Windmill", 412, 0, 12);
		AudioSource millSound = Source(mill, Clip("Windmill", 300));
		millSound.Play();
		// The windmill's own sound, started above, is handed to the softening script.
		mill.AddComponent<SoftenSoundTriggerScript>().SoftenSound = millSound;
		perspective.AddComponent<PlaneCaptureTexture>().g_Plane = Shown("CapturePlane", 0, 0, 20);
	}

	/// <summary>
	/// Every NPC gets a renderer, an NPCButtonScript with textures named after the object, e.g.
	/// AnnaNormal and AnnaHighlight, and then its dialog script, which is returned so callers can
	/// set its fields.
	/// </summary>
	static T Npc<T>(GameObject o) where T : NPCDialogScript
	{
		o.AddComponent<MeshRenderer>();
		NPCButtonScript b = o.AddComponent<NPCButtonScript>();
		b.NormalTexture = Tex(o.name + "Normal");
		b.HighlightTexture = Tex(o.name + "Highlight");
		return o.AddComponent<T>();
	}

	/// <summary>
	/// Used for both NPC_Stupid objects: they share the black texture and the two audio sources,
	/// but each call makes its own textures and clips.
	/// </summary>
	static void Ending(NPC_Stupid s, Texture black, AudioSource ambient, AudioSource voiceOver)
	{
		s.m_Vincent = GameObject.Find("FinalVincent");
		s.m_Dad = GameObject.Find("FinalDad");
		s.m_FinalTexture = Tex("FinalPainting");
		s.m_BlackTexture = black;
		s.CrowsPainting = Tex("CrowsPainting");
		s.AmbientAudioSource = ambient;
		s.VoiceOverAudioSource = voiceOver;
		s.VoiceOver2 = Clip("VoiceOver2", 6);
		s.VoiceOver3 = Clip("VoiceOver3", 4);
		s.BirdWatchSound = Clip("BirdWatching", 300);
		s.SkipButtonHack = Style("Skip");
	}

	/// <summary>
	/// Three numbers split at single spaces, e.g. "3 0 -1"; they parse with a '.' since Host.Start
	/// sets the invariant culture.
	/// </summary>
	static Vector3 Vector(string xyz)
	{
		string[] p = xyz.Split(' ');
		return new Vector3(float.Parse(p[0]), float.Parse(p[1]), float.Parse(p[2]));
	}
}
