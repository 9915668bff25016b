// The host's part of the example: the levels and prefabs, built in code instead of Unity's scene files.
// The island is flat: x runs east, z north. The player starts at the origin facing north, with the shed to the north,
// the cave to the west, the radio station to the south, the beach and the ocean to the east and the fence far west.
using UnityEngine;

public static class Levels
{
	// The main menu: the menu itself, the camera whose OscReceiver knows this machine's address, and the parent of sounds played at a point.
	public static void Menu ()
	{
		new GameObject("PlayingAudio");
		Host.Add<OscReceiver>(new GameObject("Main Camera"));
		Host.Add<Menu>(new GameObject("Menu"));
	}

	// "Game" is the whole story, "Test" has Startup and the test colliders, "Intro" neither Startup nor the cave's script.
	public static void Island (string level)
	{
		GameObject character = Make("Character", null, 0, 0);
		Host.Add<CharacterControl>(character).EnableIntro = level == "Game";
		Host.Add<SoundController>(character);
		Host.Add<MoveCharacter>(character);
		Host.Add<CheckCollision>(Box(Make("charfeets", character, 0, 0), 0.4f, 0.4f));
		GameObject interaction = Box(Make("Interaction", character, 0, 0), 3, 3);
		Host.Add<InteractionController>(interaction);
		GameObject camera = Make("Main Camera", character, 0, 0);
		Host.Add<CharacterSounds>(camera);
		Host.Add<LifeControl>(camera);
		Host.Add<ShotgunScript>(camera);
		Host.Add<MouseLook>(camera);
		Host.Add<OscReceiver>(camera);
		GameObject bird = Make("BirdAroundHead", character, 0, 0);
		bird.transform.localPosition = new Vector3(0, 1, 0);
		Host.Add<BirdAroundHead>(bird);
		Make("Emitter", bird, 0, 2);
		new GameObject("PlayingAudio");
		Sound(Make("Sound", Make("Jungle", new GameObject("BackgroundSounds"), 0, 0), 0, 0), "jungleAmbience", "Jungle");

		GameObject world = new GameObject("World");
		Box(Make("Jungle", world, -70, 0), 260, 400);
		GameObject beach = Box(Make("Beach", world, 75, 0), 30, 60);
		Sound(Make("Sound", beach, 75, 0), "beachAmbience", "Beach");
		Make("Sound", Box(Make("Transition", beach, 60, 0), 10, 60), 60, 0);
		GameObject ocean = Box(Make("Ocean", world, 90, 0), 300, 60);
		Sound(Turn(Make("Sound", ocean, 90, 0), 180), "oceanAmbience", "Ocean");
		GameObject lake = Make("Lake", world, -40, -40);
		Box(Make("Water", lake, -40, -40), 10, 10);
		Box(Make("Grass", lake, -40, -40), 24, 24);
		Sound(Make("Sound", lake, -40, -40), "lakeAmbience", "Lake");

		GameObject shed = Make("Shed", world, 0, 25);
		GameObject inside = Door(shed, 0, 20, 180, 10, 10, 0, 25);
		Sound(Make("Sound", inside, 0, 25), "shedAmbience", "Shed");
		Sound(Make("Radio", Box(Make("Table", inside, 0, 28), 1, 1), 0, 28), "radioMusic", "Sound");
		Box(Make("Beer", inside, 3, 27), 1, 1);
		Box(Make("Porch", Make("Outside", shed, 0, 16), 0, 16), 10, 4);

		GameObject cave = Make("Cave", world, -40, 0);
		inside = Door(cave, -25, 0, 90, 20, 10, -35, 0);
		Sound(Make("Sound", inside, -35, 0), "caveAmbience", "Cave");
		Make("Keycard", Box(Make("Body", inside, -42, 0), 1, 1), -42, 0);

		GameObject station = Make("Radio Station", world, 0, -60);
		inside = Door(station, 0, -45, 0, 10, 20, 0, -55);
		Sound(Make("Sound", inside, 0, -55), "stationAmbience", "Radio Station");
		Box(Make("StationRadio", inside, 0, -60), 1, 1);
		GameObject outside = Make("Outside", station, 0, -40);
		Box(Make("Dirt", outside, 0, -40), 10, 6);
		Box(Make("Hill", outside, 15, -45), 10, 10);
		Host.Add<RollingStones>(Sound(Make("Stones", world, 10, -40), "rollingStones", "Sound"));
		Host.Add<SoundLogScript>(Box(Make("SoundLog", world, 20, -10), 2, 2)).LogFile = new AudioClip("LogFile", 30);

		GameObject fence = Make("Fence", null, -150, 0);
		Host.Add<FenceControl>(fence);
		Box(Make("Trigger", fence, -150, 0), 2, 400);
		Sound(Make("Sound", Make("Sounds", fence, -150, 0), -150, 0), "fenceHum", "Jungle");

		Box(Make("RestrictedArea", world, 160, 0), 200, 420);
		Box(Make("RestrictedArea", world, -180, 0), 60, 420);
		Box(Make("RestrictedArea", world, 0, 200), 420, 20);
		Box(Make("RestrictedArea", world, 0, -200), 420, 20);
		Box(Make("Safezone", world, 0, 25), 20, 24);
		Box(Make("Safezone", world, -38, 0), 36, 20);
		Box(Make("Safezone", world, 0, -55), 40, 40);
		if (level == "Test")
		{
			Host.Add<TestInteraction>(interaction);
			Box(Make("Engine", null, 1.5f, 1.5f), 1, 1);
			Box(Make("Options", null, -1.5f, 1.5f), 1, 1);
		}

		GameObject zones = new GameObject("Audio Zones");
		Host.Add<ShedControl>(zones);
		Host.Add<RadioStationControl>(zones);
		Host.Add<BeachControl>(zones);
		Host.Add<MusicController>(zones);
		Host.Add<DoorController>(zones);
		Host.Add<DrowningScript>(zones);
		Host.Add<PauseMenu>(zones);
		if (level != "Intro")
			Host.Add<Startup>(zones);
		if (level == "Game")
			Host.Add<CaveControl>(Make("Cave", zones, 0, 0));
		Host.Add<BirdRouteScript>(new GameObject("BirdRoute"));
		new GameObject("DinosaurHandler");
		GameObject velicoraptors = new GameObject("Velicoraptors");
		for (int i = 0; i < 3; i++)
		{
			GameObject velicoraptor = Object.Instantiate(Resources.Load("Velicoraptor")) as GameObject;
			velicoraptor.transform.parent = velicoraptors.transform;
			velicoraptor.name = "Velicoraptor";
		}
	}

	public static GameObject Velicoraptor ()
	{
		GameObject velicoraptor = new GameObject("Velicoraptor");
		Host.Add<VelicoraptorBehavior>(velicoraptor);
		Host.Add<VelicoraptorSound>(velicoraptor);
		Host.Add<VelicoraptorCollide>(Box(Make("VelicoraptorCollide", velicoraptor, 0, 0), 2, 2));
		Make("dinosaurmouth", velicoraptor, 0, 1);
		Make("dinosaurfeet", velicoraptor, 0, 0);
		return velicoraptor;
	}

	public static GameObject Birds ()
	{
		GameObject birds = new GameObject("Birds");
		Host.Add<BirdBehave>(birds);
		Host.Add<BirdSound>(birds);
		return birds;
	}

	// A building's door, tagged Door and turned to face out, with its "Sound" a metre out in front;
	// the inside floor reaches the door's centre.
	static GameObject Door (GameObject building, float x, float z, float facing, float floorWidth, float floorDepth, float floorX, float floorZ)
	{
		GameObject door = Turn(Box(Make("Door", building, x, z), 4, 4), facing);
		door.tag = "Door";
		Make("Sound", door, 0, 0).transform.localPosition = Vector3.forward;
		GameObject inside = Make("Inside", building, floorX, floorZ);
		Box(Make("Floor", inside, floorX, floorZ), floorWidth, floorDepth);
		return inside;
	}

	static GameObject Make (string name, GameObject parent, float x, float z)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		go.transform.position = new Vector3(x, 0, z);
		go.transform.localRotation = Quaternion.identity;
		return go;
	}

	static GameObject Box (GameObject go, float width, float depth)
	{
		go.AddComponent<BoxCollider>().size = new Vector3(width, 20, depth);
		return go;
	}

	static GameObject Turn (GameObject go, float facing)
	{
		go.transform.rotation = Quaternion.Euler(0, facing, 0);
		return go;
	}

	// A looping placed sound, playing from the start.
	static GameObject Sound (GameObject go, string clip, string tag)
	{
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = new AudioClip(clip, 2);
		source.loop = true;
		go.tag = tag;
		source.Play();
		return go;
	}
}
