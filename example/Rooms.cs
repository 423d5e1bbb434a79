// The rooms' contents of the Hospital scene: every room component of src/ wired through its public
// fields as the scene file would, under the locations that Scenes.cs builds. Art is empty
// GameObjects; items are Scenes.Item (paths like "Lobby/Cup"), characters Scenes.Character.
// Items dropped free move to their location's "Interactables" group (e.g. "Lobby/Interactables/Cup").
using UnityEngine;

public static partial class Scenes
{
	public static void BuildRooms(Hospital h)
	{
		BuildLobby(h, h.lobby.transform);
		BuildAmbulance(h, h.ambulance.transform);
		BuildRestaurant(h, h.restaurant.transform);
		BuildElevatorCabin(h, h.elevatorContent);
		BuildHallway(h, h.hallway.transform);
		BuildLab(h, h.lab.transform);
		BuildMaternity(h, h.maternity.transform);
		BuildKidsRoom(h, h.kidsRoom.transform);
	}

	#region Room helpers

	static Vector3 V(float x, float y, float z)
	{
		return new Vector3(x, y, z);
	}

	/// <summary>An object with an enabled BoxCollider (touchable, a drag target).</summary>
	static GameObject Solid(string name, Transform parent, Vector3 position)
	{
		var go = Obj(name, parent, position);
		Add<BoxCollider>(go);
		return go;
	}

	/// <summary>A particle system that the game plays itself: not on awake, as a saved scene has it.</summary>
	static ParticleSystem Particles(string name, Transform parent)
	{
		var particles = Add<ParticleSystem>(Obj(name, parent));
		var main = particles.main;
		main.playOnAwake = false;
		return particles;
	}

	/// <summary>A storage place for one item of a type.</summary>
	static ReceiverStorage Storage(string name, Transform parent, Vector3 position, StorableType type)
	{
		var storage = Add<ReceiverStorage>(Solid(name, parent, position));
		storage.storageType = type;
		return storage;
	}

	/// <summary>A place where a character is seated.</summary>
	static CharacterCaptor Captor(string name, Transform parent, Vector3 position, bool allowFood = true, bool allowOutfit = true)
	{
		var captor = Add<CharacterCaptor>(Solid(name, parent, position));
		captor.allowEdiblesAndDrinks = allowFood;
		captor.allowChangeOutfit = allowOutfit;
		return captor;
	}

	/// <summary>A lock counter on the object's own collider.</summary>
	static LogicLockerCollider Locker(GameObject go)
	{
		var locker = Add<LogicLockerCollider>(go);
		locker.targetCollider = go.GetComponent<Collider>();
		return locker;
	}

	static StorableProperty Storable(Interactable item, StorableType type)
	{
		var storable = Add<StorableProperty>(item.gameObject);
		storable.storableType = type;
		return storable;
	}

	static DisposableProperty Disposable(Interactable item, InteractablesPool pool = null)
	{
		var disposable = Add<DisposableProperty>(item.gameObject);
		if (pool != null)
		{
			Add<AddToPoolOnDisposeEvent>(item.gameObject).pool = pool;
		}
		return disposable;
	}

	/// <summary>A pool whose object is also the source a drag takes an item from.</summary>
	static InteractablesPool Pool(string name, Transform parent, Vector3 position)
	{
		var go = Solid(name, parent, position);
		var pool = Add<InteractablesPool>(go);
		Add<GetInteractableFromPoolOnTouch>(go).pool = pool;
		return pool;
	}

	/// <summary>Every character gets a CharacterDisease (the healer reads it) and may start seated.</summary>
	static CharacterProperty Person(string name, Transform parent, Vector3 position, CharacterAge age, CharacterGender gender)
	{
		var character = Character(name, parent, position, age, gender);
		Add<CharacterDisease>(character.gameObject);
		return character;
	}

	/// <summary>An outfit item with its parts group (a shirt on the torso bones, trousers on the legs).</summary>
	static OutfitProperty Outfit(string name, Transform parent, Vector3 position, CharacterAge restrict, bool showTorso = false)
	{
		var item = Item(name, parent, position);
		var outfit = Add<OutfitProperty>(item.gameObject);
		outfit.restrictCharacterAge = restrict;
		outfit.bodyPart = CharacterBodyPart.WholeBody;
		outfit.showTorso = showTorso;
		var parts = Obj("Parts", item.view.transform).transform;
		outfit.outfitPartsGroup = parts;
		outfit.bodyUp = Obj(name + "Top", parts).transform;
		outfit.sleeveLeft = Obj(name + "SleeveL", parts).transform;
		outfit.sleeveRight = Obj(name + "SleeveR", parts).transform;
		outfit.pelvis = Obj(name + "Pelvis", parts).transform;
		outfit.legUpLeft = Obj(name + "LegL", parts).transform;
		outfit.legUpRight = Obj(name + "LegR", parts).transform;
		return outfit;
	}

	static void Wear(CharacterProperty character, OutfitProperty outfit)
	{
		character.GetComponent<CharacterOutfit>().startingOutfit = outfit;
	}

	/// <summary>A drink container with its water and juice contents ("Water", "Juice" in its view).</summary>
	static DrinkableProperty Drinkable(Interactable item, float amount, DrinkType shown, params DrinkType[] kinds)
	{
		var content = Add<DrinkablePropertyContent>(item.view);
		content.drinkContents = new DrinkContent[kinds.Length];
		for (int i = 0; i < kinds.Length; i++)
		{
			var go = Obj(kinds[i].ToString(), item.view.transform);
			go.SetActive(kinds[i] == shown);
			content.drinkContents[i] = new DrinkContent { contentObject = go, contentType = kinds[i] };
		}
		var drink = Add<DrinkableProperty>(item.gameObject);
		drink.drinkContent = content;
		drink.drinkAmount = amount;
		Add<PlayClipOnDrinkDepleted>(item.gameObject).drinkDepletedClip = Clip("DrinkEmpty");
		return drink;
	}

	static EdibleProperty Food(Interactable item, params CharacterAge[] ages)
	{
		var edible = Add<EdibleProperty>(item.gameObject);
		edible.supportedAges = ages;
		Storable(item, StorableType.Food);
		return edible;
	}

	static readonly CharacterAge[] Grown = { CharacterAge.Kid, CharacterAge.Teen, CharacterAge.Adult };

	#endregion

	#region Lobby

	static void BuildLobby(Hospital h, Transform room)
	{
		// ATM: a tap pops the top bill out; the bill's first touch frees the ATM.
		var atmGo = Solid("ATM", room, V(-3f, 1f, 3f));
		var atm = Add<ATM>(atmGo);
		Add<FeedbackActionOnTap>(atmGo);
		var bills = Obj("Bills", atmGo.transform, V(0, 0.2f, -0.3f)).transform;
		atm.billGroup = bills;
		for (int i = 1; i <= 3; i++)
		{
			var bill = Item("Bill" + i, bills, Vector3.zero);
			Add<ATM_Money>(bill.gameObject).atm = atm;
		}
		atm.emptyATMView = Obj("Empty", atmGo.transform);

		// Printer: a tap slides a sheet out; a disposed sheet goes back into it, hidden.
		var printerGo = Solid("Printer", room, V(3f, 1f, 3f));
		var printer = Add<PrinterPaperDispenser>(printerGo);
		Add<FeedbackActionOnTap>(printerGo);
		printer.printerPaperSheet = Obj("Sheet", printerGo.transform).transform;
		var papers = Obj("Papers", printerGo.transform).transform;
		printer.printerPaperGroup = papers;
		printer.paperView = Obj("PaperView", printerGo.transform);
		for (int i = 1; i <= 2; i++)
		{
			var sheet = Item("Sheet" + i, papers, Vector3.zero);
			Add<PrinterPaper>(sheet.gameObject).printerPaperDispenser = printer;
			Disposable(sheet);
		}

		// Trash bin: opens for a disposable held over it, disposes it on the drop (smoke of the effects).
		var bin = Add<TrashBin>(Solid("TrashBin", room, V(1.5f, 0, 1.5f)));
		bin.binCover = Obj("Cover", bin.transform, V(0, 0.8f, 0)).transform;
		bin.binView = Obj("View", bin.transform).transform;
		bin.particlesPosDelta = V(0, 1, 0);
		bin.binCoverRotationOpened = V(-80, 0, 0);
		bin.binCoverRoationClosed = Vector3.zero;
		bin.onOpenedCoverClip = Clip("BinOpen");
		bin.onClosedCoverClip = Clip("BinClose");
		bin.onDisposeClip = Clip("BinDispose");

		// Water cooler: paper glasses from the pool (the first is "Glass_Paper": guide clip) and
		// jugs that fill them.
		var glassStack = Obj("GlassStack", room, V(-1.5f, 1f, 3f)).transform;
		var glasses = Pool("Glasses", room, V(-1f, 1f, 3f));
		var glassView = Add<PaperGlassPoolView>(glasses.gameObject);
		glassView.audioClip = Clip("GlassGuide");
		glassView.paperGlassViews = new[] { Obj("View1", glassStack), Obj("View2", glassStack), Obj("View3", glassStack) };
		string[] glassNames = { "Glass_Paper", "Glass2", "Glass3" };
		foreach (string name in glassNames)
		{
			var glass = Item(name, glasses.transform, Vector3.zero);
			Drinkable(glass, 0, DrinkType.None, DrinkType.Water, DrinkType.Juice);
			Add<DrinkablePropertyReceiver>(glass.gameObject);
			Disposable(glass, glasses);
		}
		var water = Item("WaterJug", room, V(-2f, 1f, 2f));
		var waterDispenser = Add<DrinkDispenser>(water.gameObject);
		waterDispenser.dispenserDrinkType = DrinkType.Water;
		waterDispenser.servingRotation = V(0, 0, 60);
		waterDispenser.endServingRotation = Vector3.zero;
		var juice = Item("JuiceJug", room, V(-2.5f, 1f, 2f));
		var juiceDispenser = Add<DrinkDispenser>(juice.gameObject);
		juiceDispenser.dispenserDrinkType = DrinkType.Juice;
		juiceDispenser.servingRotation = V(0, 0, 60);
		juiceDispenser.endServingRotation = Vector3.zero;
		// A full cup of water (over 60: refuses the jugs) and an empty one that takes water only.
		var cup = Item("Cup", room, V(-1f, 1f, 1.5f));
		Drinkable(cup, 100, DrinkType.Water, DrinkType.Water, DrinkType.Juice);
		Add<DrinkablePropertyReceiver>(cup.gameObject);
		Disposable(cup);
		var mug = Item("Mug", room, V(-0.5f, 1f, 1.5f));
		Drinkable(mug, 0, DrinkType.None, DrinkType.Water);
		Add<DrinkablePropertyReceiver>(mug.gameObject);

		// Reception desk: phone ringing while held (looping), bell repeating while held, laptop,
		// a pile of forms (paper pool).
		var phone = Item("Phone", room, V(0.5f, 1f, 3f));
		var ring = Add<PlaySoundOnTouchEvent>(phone.gameObject);
		ring.clip = Clip("PhoneRing", 2f);
		ring.playInLoop = true;
		var bell = Item("Bell", room, V(1f, 1f, 3f));
		var ding = Add<PlaySoundWhileTouchEvent>(bell.gameObject);
		ding.clip = Clip("BellDing", 0.3f);
		ding.delayBetweenReps = 0.5f;
		var laptop = Item("Laptop", room, V(0f, 1f, 3f));
		Add<Laptop>(laptop.gameObject).laptopLid = Obj("Lid", laptop.view.transform).transform;
		var forms = Pool("Forms", room, V(1.5f, 1f, 3f));
		Add<PaperPoolView>(forms.gameObject).paperView = Obj("FormsPile", room, V(1.5f, 1f, 3f));
		for (int i = 1; i <= 2; i++)
		{
			Disposable(Item("Form" + i, forms.transform, Vector3.zero), forms);
		}

		// Gift shop counter: toys taken out float.
		var gifts = Pool("Gifts", room, V(2.5f, 1f, 2f));
		Add<GiftsCounterPool>(gifts.gameObject);
		Item("Teddy", gifts.transform, Vector3.zero);
		Item("Balloon", gifts.transform, Vector3.zero);

		// News ticker scrolling its texture.
		var ticker = Obj("Ticker", room, V(0, 3f, 4f));
		Add<Renderer>(ticker).sharedMaterial = new Material(Shader.Find("Unlit/Texture")) { name = "TickerMaterial" };
		Add<MaterialTextureOffset>(ticker).scrollSpeed = 0.2f;
		Add<OnEnable_test>(ticker);

		// Waiting chair: no food or drinks, no outfit changes; a clip and particles on capture.
		var chair = Captor("Chair", room, V(-2.5f, 0, 0.5f), false, false);
		var chairClip = Add<PlayClipOnCharacterCaptured>(chair.gameObject);
		chairClip.onCharacterCapturedClip = Clip("ChairSit");
		chairClip.onCharacterReleasedClip = Clip("ChairStand");
		chairClip.onCharacterCapturedParticles = Particles("Sparkles", chair.transform);

		// A lollipop from the reception desk.
		var candy = Item("Lollipop", room, V(-0.5f, 1f, 3f));
		Food(candy, Grown);
		Disposable(candy);

		// A stretcher and a wheelchair waiting by the elevator.
		Stretcher("Stretcher", room, V(3f, 0, 0.5f));
		Wheelchair("Wheelchair", room, V(2f, 0, 0.5f));

		Person("Dad", room, V(-1.5f, 0, 0.5f), CharacterAge.Adult, CharacterGender.Male);
		Person("Teen", room, V(0.5f, 0, 0.5f), CharacterAge.Teen, CharacterGender.Female);
	}

	#endregion

	#region Ambulance

	static void BuildAmbulance(Hospital h, Transform room)
	{
		// The controller drives the ambulance in its parent's space and parks it at (27.3, 0, 5.15):
		// the road is offset so it parks in front of the camera.
		var road = Obj("Road", room, V(-27.3f, 0, -3f)).transform;
		var go = Solid("Ambulance", road, V(27.3f, 0, 5.15f));
		go.transform.localRotation = Quaternion.Euler(0, 90, 0);
		var ambulance = Add<AmbulanceController>(go);
		var lights = Obj("Lights", go.transform, V(0, 2.2f, 0));
		var lightsRenderer = Add<Renderer>(lights);
		lightsRenderer.sharedMaterial = new Material(Shader.Find("Custom/ScrollLights")) { name = "AmbulanceLights" };
		ambulance.lightsMaterial = lightsRenderer.sharedMaterial;
		ambulance.ambulanceDoorL = Obj("DoorL", go.transform, V(-1.2f, 1, 0)).transform;
		ambulance.ambulanceDoorR = Obj("DoorR", go.transform, V(-1.2f, 1, 0)).transform;

		var stretcherSlot = Storage("StretcherSlot", go.transform, V(0, 0.6f, 0.4f), StorableType.Stretcher);
		var wheelchairSlot = Storage("WheelchairSlot", go.transform, V(0, 0.6f, -0.4f), StorableType.Wheelchair);
		Add<AmbulanceStretcherStorage>(stretcherSlot.gameObject);
		Add<AmbulanceToggleStorages>(stretcherSlot.gameObject).otherStorage = wheelchairSlot;
		Add<AmbulanceToggleStorages>(wheelchairSlot.gameObject).otherStorage = stretcherSlot;
		var slotSound = Add<PlaySoundOnStorageEvent>(stretcherSlot.gameObject);
		slotSound.onStoredClip = Clip("StretcherIn");
		slotSound.onReleasedClip = Clip("StretcherOut");
		ambulance.stretcherStorage = stretcherSlot.gameObject;
		ambulance.wheelchairStorage = wheelchairSlot.gameObject;

		var seat = Captor("Seat", go.transform, V(0.5f, 0.6f, 0), true, true);
		var seatClip = Add<PlayClipOnCharacterCaptured>(seat.gameObject);
		seatClip.onCharacterCapturedClip = Clip("PatientSeated");
		ambulance.characterReceiver = seat.gameObject;
		var patient = Person("Patient", seat.transform, Vector3.zero, CharacterAge.Adult, CharacterGender.Male);
		seat.characterCaptured = patient.GetComponent<Interactable>();

		Stretcher("Stretcher", room, V(-2f, 0, 1f));
		Wheelchair("Wheelchair", room, V(2f, 0, 1f));
	}

	/// <summary>
	/// A stretcher: folding wheels and a bed for a patient, with a lock on the bed while it is
	/// stored in the elevator.
	/// </summary>
	static Interactable Stretcher(string name, Transform room, Vector3 position)
	{
		var stretcher = Item(name, room, position);
		Storable(stretcher, StorableType.Stretcher);
		var wheels = Add<StretcherWheels>(stretcher.gameObject);
		wheels.wheels = new Transform[4];
		for (int i = 0; i < 4; i++)
		{
			wheels.wheels[i] = Obj("Wheel" + (i + 1), stretcher.view.transform, V(i < 2 ? -0.8f : 0.8f, 0.2f, i % 2 == 0 ? -0.3f : 0.3f)).transform;
		}
		var bed = Captor("Bed", stretcher.transform, V(0, 0.8f, 0), true, true);
		Locker(bed.gameObject);
		return stretcher;
	}

	/// <summary>A wheelchair with a seat.</summary>
	static Interactable Wheelchair(string name, Transform room, Vector3 position)
	{
		var wheelchair = Item(name, room, position);
		Storable(wheelchair, StorableType.Wheelchair);
		var seat = Captor("Seat", wheelchair.transform, V(0, 0.5f, 0), true, true);
		Add<AllowInteractableTransfer>(wheelchair.gameObject).characterCaptor = seat;
		return wheelchair;
	}

	#endregion

	#region Restaurant

	static void BuildRestaurant(Hospital h, Transform room)
	{
		// Trays: a pool (the stack shows up to four, bouncing in), each tray with two food slots;
		// the return counter disposes empty trays back into the pool.
		var trays = Pool("Trays", room, V(-2.5f, 1f, 3f));
		var stack = Obj("TrayStack", room, V(-2.5f, 1f, 3f)).transform;
		var trayView = Add<TrayPoolView>(trays.gameObject);
		trayView.trayViews = new[] { Obj("View1", stack), Obj("View2", stack), Obj("View3", stack), Obj("View4", stack) };
		for (int i = 1; i <= 3; i++)
		{
			var tray = Item("Tray" + i, trays.transform, Vector3.zero);
			tray.interactableType = InteractableType.RestaurantTray;
			Add<RestaurantTray>(tray.gameObject);
			Disposable(tray, trays);
			Storage("Slot1", tray.transform, V(-0.2f, 0.1f, 0), StorableType.Food);
			Storage("Slot2", tray.transform, V(0.2f, 0.1f, 0), StorableType.Food);
		}
		Add<TrayReceiver>(Solid("TrayReturn", room, V(2.5f, 1f, 3f)));

		// Fruit basket (a pool) and a loose apple and sandwich that go back to it once eaten.
		var fruits = Pool("Fruits", room, V(-1f, 1f, 3f));
		for (int i = 1; i <= 3; i++)
		{
			var fruit = Item("Apple" + i, fruits.transform, Vector3.zero);
			Food(fruit, Grown);
			Disposable(fruit, fruits);
		}
		var apple = Item("Apple", room, V(-1f, 1f, 1.5f));
		Food(apple, Grown);
		Disposable(apple, fruits);
		var sandwich = Item("Sandwich", room, V(-0.5f, 1f, 1.5f));
		Food(sandwich, Grown);
		Disposable(sandwich, fruits);

		// Oven: food put on its plate is heated (door closes, plate turns, steam, door opens).
		var oven = Obj("Oven", room, V(1f, 1f, 3f));
		var ovenPlate = Storage("Plate", oven.transform, V(0, 0.2f, 0), StorableType.Food);
		var heater = Add<HeaterStorageReceiver>(ovenPlate.gameObject);
		heater.heaterDoor = Obj("Door", oven.transform, V(0, 0, -0.5f)).transform;
		heater.heaterDoor.localRotation = Quaternion.Euler(0, -90, 0);
		heater.destination = ovenPlate.transform;
		heater.heaterDoorTouch = Add<BoxCollider>(heater.heaterDoor.gameObject);
		heater.storageColliders = ovenPlate.gameObject;
		heater.steamParticles = Particles("Steam", oven.transform);
		var ovenSound = Add<PlaySoundOnStorageEvent>(ovenPlate.gameObject);
		ovenSound.onStoredClip = Clip("OvenIn");

		// Vending machine showing its bottles and a juice bottle from it.
		var vending = Add<VendingMachineBottleView>(Obj("Vending", room, V(3f, 1f, 3f)));
		vending.drinkContents = new[]
		{
			new DrinkContent { contentObject = Obj("Water", vending.transform), contentType = DrinkType.Water },
			new DrinkContent { contentObject = Obj("Juice", vending.transform), contentType = DrinkType.Juice },
		};
		var bottle = Item("JuiceBottle", room, V(2.5f, 1f, 1.5f));
		Add<VendingMachineBottleInteractable>(bottle.gameObject).drinkType = DrinkType.Juice;
		Drinkable(bottle, 100, DrinkType.Juice, DrinkType.Juice);
		Disposable(bottle);

		Person("Kid", room, V(0.5f, 0, 0.5f), CharacterAge.Kid, CharacterGender.Male);
		Person("Mom", room, V(1.5f, 0, 0.5f), CharacterAge.Adult, CharacterGender.Female);
	}

	#endregion

	#region Elevator

	/// <summary>
	/// The cabin: two character spots, a stretcher place between them and a wheelchair place on each
	/// side, each behind a logic locker; the front lockers start locked (their colliders off).
	/// </summary>
	static void BuildElevatorCabin(Hospital h, ElevatorContent content)
	{
		Transform cabin = content.transform;
		var stretcherSlot = Storage("StretcherSlot", cabin, V(0, 0.6f, 0), StorableType.Stretcher);
		var stretcherStorage = Add<ElevatorStretcherStorage>(stretcherSlot.gameObject);
		stretcherStorage.elevatorContent = content;
		stretcherStorage.elevatorStretcherStorageLogicLocker = Locker(stretcherSlot.gameObject);

		var wheelchairs = new ElevatorWheelchairStorage[2];
		var spots = new ElevatorCharacterReceiver[2];
		string[] sides = { "L", "R" };
		var front = Obj("Front", cabin, V(0, 0, -1f)).transform;
		LogicLockerCollider frontStretcher = FrontLocker("Stretcher", front, V(0, 0.6f, 0));
		for (int i = 0; i < 2; i++)
		{
			float x = i == 0 ? -1f : 1f;
			var wheelchairSlot = Storage("Wheelchair" + sides[i], cabin, V(x * 0.6f, 0.5f, 0.5f), StorableType.Wheelchair);
			wheelchairs[i] = Add<ElevatorWheelchairStorage>(wheelchairSlot.gameObject);
			wheelchairs[i].elevatorContent = content;
			wheelchairs[i].wheelchairStorageLogicLocker = Locker(wheelchairSlot.gameObject);

			var spot = Captor("Spot" + sides[i], cabin, V(x, 0, 0), true, true);
			Add<ElevatorCaptorEvents>(spot.gameObject).elevatorContent = content;
			spots[i] = Add<ElevatorCharacterReceiver>(spot.gameObject);
			spots[i].elevatorStretcherStorage = stretcherStorage;
			spots[i].elevatorWheelchairStorage = wheelchairs[i];
			spots[i].characterReceiverLocker = Locker(spot.gameObject);
			spots[i].frontStretcherLogicLock = frontStretcher;
			spots[i].frontWheelchairStorageLogicLock = FrontLocker("Wheelchair" + sides[i], front, V(x * 0.6f, 0.5f, 0));
		}
		stretcherStorage.leftElevatorCharacterReceiver = spots[0];
		stretcherStorage.rightElevatorCharacterReceiver = spots[1];
		stretcherStorage.leftElevatorWheelchairStorage = wheelchairs[0];
		stretcherStorage.rightElevatorWheelchairStorage = wheelchairs[1];
		stretcherStorage.frontLeftWheelStorageLogicLocker = FrontLocker("WheelL", front, V(-1.2f, 0.5f, 0));
		stretcherStorage.frontRightWheelStorageLogicLocker = FrontLocker("WheelR", front, V(1.2f, 0.5f, 0));
		stretcherStorage.frontLeftCharacterReceiverLogicLocker = FrontLocker("SpotL", front, V(-1f, 0, 0));
		stretcherStorage.frontRightCharacterReceiverLogicLocker = FrontLocker("SpotR", front, V(1f, 0, 0));
	}

	static LogicLockerCollider FrontLocker(string name, Transform front, Vector3 position)
	{
		var go = Solid(name, front, position);
		go.GetComponent<BoxCollider>().enabled = false;
		return Locker(go);
	}

	#endregion

	#region Hallway

	static void BuildHallway(Hospital h, Transform room)
	{
		// WC sign: busy while someone is on the WC or at the standing spot.
		var sign = Add<HallwaySwitcher>(Obj("WCSign", room, V(-2f, 2f, 3f)));
		sign.switchTransform = Obj("Switch", sign.transform, V(-0.18f, 0, 0)).transform;
		sign.wcCaptor = Captor("WC", room, V(-2.5f, 0, 2.5f), false, false);
		sign.standingCaptor = Captor("Standing", room, V(-1.5f, 0, 2.5f), true, true);
		var flush = Add<PlayClipOnCharacterCaptured>(sign.wcCaptor.gameObject);
		flush.onCharacterReleasedClip = Clip("Flush");

		// A dog waiting with its bowl and the kibble box.
		var dog = Person("Dog", room, V(1.5f, 0, 1f), CharacterAge.Adult, CharacterGender.Male);
		dog.characterSpecies = CharacterSpecies.Animal;
		Add<KibbleDispenserReceiver>(Solid("Bowl", room, V(2f, 0, 1.5f)));
		var box = Item("Kibbles", room, V(2.5f, 1f, 2f));
		var kibbles = Add<KibbleDispenser>(box.gameObject);
		kibbles.vetFoodView = box.view.transform;
		kibbles.kibblesParticles = Obj("KibbleParticles", box.view.transform);
		kibbles.kibblesParticles.SetActive(false);

		Person("Grandpa", room, V(0f, 0, 1f), CharacterAge.Adult, CharacterGender.Male);
	}

	#endregion

	#region Lab

	static void BuildLab(Hospital h, Transform room)
	{
		// Beaker on its stand (steams while stored; the stand locks itself while it holds one) and
		// four coloured flasks that pour into it.
		var stand = Storage("Stand", room, V(-2f, 1f, 3f), StorableType.LabBeaker);
		var standLock = Add<AddLogicLockerOnStorageEvent>(stand.gameObject);
		standLock.logicLockerCollider = Locker(stand.gameObject);
		standLock.addLockOnStored = true;
		standLock.addLockOnAwake = false;
		var beakerItem = Item("Beaker", stand.transform, Vector3.zero);
		Storable(beakerItem, StorableType.LabBeaker);
		var beaker = Add<LabBeaker>(beakerItem.gameObject);
		beaker.steamParticles = Particles("Steam", beakerItem.view.transform);
		beaker.contentGroup = Obj("Contents", beakerItem.view.transform).transform;
		string[] colours = { "Glass", "Purple", "Green", "Pink", "Blue" };
		foreach (string colour in colours)
		{
			Obj(colour, beaker.contentGroup);
		}
		Add<LabBeakerFlasketReceiver>(beakerItem.gameObject).beaker = beaker;
		for (int i = 0; i < 4; i++)
		{
			var flask = Item("Flask" + i, room, V(-3f + 0.4f * i, 1f, 2f));
			flask.interactableType = InteractableType.LabColoredFlasket;
			Add<LabFlask>(flask.gameObject).flasketColor = i;
		}

		// Centrifuge with one tube slot, and two tubes.
		var centrifugeGo = Obj("Centrifuge", room, V(0f, 1f, 3f));
		var slots = Obj("Slots", centrifugeGo.transform);
		var slot = Storage("Slot", slots.transform, V(0, 0.2f, 0), StorableType.LabTube);
		var centrifuge = Add<LabCentrifugeStorage>(slot.gameObject);
		centrifuge.storages = slots;
		centrifuge.centrifugeTop = Obj("Top", centrifugeGo.transform, V(0, 0.5f, 0)).transform;
		centrifuge.centrifugeSpinner = Obj("Spinner", centrifugeGo.transform).transform;
		Storable(Item("Tube1", room, V(-0.5f, 1f, 2f)), StorableType.LabTube);
		Storable(Item("Tube2", room, V(-0.3f, 1f, 2f)), StorableType.LabTube);

		// Microscope with three plates.
		var microscope = Storage("Microscope", room, V(1.5f, 1f, 3f), StorableType.MicroscopePlate);
		var scope = Add<MicroscopeStorage>(microscope.gameObject);
		scope.microscopeScreen1 = Obj("Screen1", microscope.transform, V(0, 1, 0));
		scope.microscopeScreen2 = Obj("Screen2", microscope.transform, V(0, 1, 0));
		scope.microscopeScreen3 = Obj("Screen3", microscope.transform, V(0, 1, 0));
		var plateSound = Add<PlaySoundOnStorageEvent>(microscope.gameObject);
		plateSound.onStoredClip = Clip("PlateIn");
		plateSound.onReleasedClip = Clip("PlateOut");
		for (int i = 0; i < 3; i++)
		{
			var plate = Item("Plate" + i, room, V(1f + 0.3f * i, 1f, 2f));
			Storable(plate, StorableType.MicroscopePlate);
			Add<MicroscopePlate>(plate.gameObject).numPlate = i;
		}

		// Holo screen toggled by taps.
		var holoGo = Solid("Holo", room, V(3f, 1.5f, 3.5f));
		Add<LabHolo>(holoGo).holo = Obj("Screen", holoGo.transform).transform;
		Add<FeedbackActionOnTap>(holoGo);

		// Healer: doors open for a character held over; a captured one is healed.
		var healer = Captor("Healer", room, V(-3f, 0, 0.5f), false, false);
		var heal = Add<LabHealer>(healer.gameObject);
		heal.leftDoor = Obj("DoorL", healer.transform, V(-0.6f, 0, -0.5f)).transform;
		heal.rightDoor = Obj("DoorR", healer.transform, V(0.6f, 0, -0.5f)).transform;
		heal.healerOn = Obj("On", healer.transform);
		heal.healerOn.SetActive(false);
		heal.healerParticles = Particles("Particles", healer.transform);
		heal.touchDetector = healer.GetComponent<BoxCollider>();
		heal.touchDetectorLogicLocker = Locker(healer.gameObject);
		heal.virusReleasePosition = Obj("VirusSpot", healer.transform, V(0.8f, 1.5f, -0.8f)).transform;

		// Scanner: the bed slides in with the captured character and scans.
		var scannerGo = Obj("Scanner", room, V(-1f, 0, 0.5f));
		Obj("Ring", scannerGo.transform, V(0, 1f, 0));
		var scannerBed = Captor("Bed", scannerGo.transform, V(0, 0, -2.85f), false, false);
		var scanner = Add<LabScanner>(scannerBed.gameObject);
		scanner.labStretcher = scannerBed.transform;
		scanner.scannerOn = Obj("On", scannerGo.transform, V(0, 1f, 0));
		scanner.scannerOn.SetActive(false);
		scanner.scannerParticles = Particles("Particles", scannerGo.transform);
		scanner.touchDetectorLogicLocker = Locker(scannerBed.gameObject);

		// X-ray: on while a character stands in it.
		var xray = Captor("XRay", room, V(1f, 0, 0.5f), false, false);
		var xr = Add<LabXRay>(xray.gameObject);
		xr.xRayOn = Obj("On", xray.transform);
		xr.xRayNeon = Obj("Neon", xray.transform);

		// An infected patient (its virus waits hidden in the room) and a nurse.
		var patient = Person("Patient", room, V(2.5f, 0, 0.5f), CharacterAge.Teen, CharacterGender.Male);
		var disease = patient.GetComponent<CharacterDisease>();
		disease.isInfected = true;
		disease.virus = Obj("Virus", room.Find("Interactables"), V(0, 1, 0));
		disease.virus.SetActive(false);
		Person("Nurse", room, V(3f, 0, 0.5f), CharacterAge.Adult, CharacterGender.Female);
	}

	#endregion

	#region Maternity

	static void BuildMaternity(Hospital h, Transform room)
	{
		// Stroller with a newborn stored in its basket.
		var strollerItem = Item("Stroller", room, V(-2f, 0, 1.5f));
		var basket = Storage("Basket", strollerItem.transform, V(0, 0.8f, 0), StorableType.Newborn);
		var newbornStorage = Add<MaternityStrollerStorage>(basket.gameObject);
		newbornStorage.storageCollider = basket.GetComponent<BoxCollider>();
		Add<MaternityStroller>(strollerItem.gameObject).newbornStorage = newbornStorage;
		var newborn = Person("Newborn", basket.transform, Vector3.zero, CharacterAge.Baby, CharacterGender.Female);
		Storable(newborn.GetComponent<Interactable>(), StorableType.Newborn);

		// Ultrasound: bed (captor), monitor with its three scans, the transducer.
		var monitor = Obj("Monitor", room, V(1.5f, 2f, 3.5f));
		Add<UltrasoundScreen>(monitor);
		var bed = Captor("Ultrasound", room, V(1f, 0.5f, 2.5f), false, false);
		var ultrasound = Add<UltrasoundReceiver>(bed.gameObject);
		ultrasound.characterCaptor = bed;
		ultrasound.pregnantCharacterScreen = Obj("Pregnant", monitor.transform);
		ultrasound.normalCharacterScreen = Obj("Normal", monitor.transform);
		ultrasound.noCharacterScreen = Obj("NoCharacter", monitor.transform);
		ultrasound.pregnantCharacterScreen.SetActive(false);
		ultrasound.normalCharacterScreen.SetActive(false);
		ultrasound.noCharacterScreen.SetActive(false);
		ultrasound.screenParticles = Particles("Particles", monitor.transform);
		var transducer = Item("Transducer", room, V(2f, 1f, 2f));
		transducer.interactableType = InteractableType.UltrasoundTransducer;
		Add<UltrasoundTransducer>(transducer.gameObject).ultrasoundReceiver = ultrasound;
		ultrasound.transducerParticles = Particles("Particles", transducer.view.transform);

		// The mother-to-be wears a pregnant dress that cannot be changed.
		var mother = Person("MotherToBe", room, V(-0.5f, 0, 0.5f), CharacterAge.Adult, CharacterGender.Female);
		var dress = Outfit("PregnantDress", room, V(-0.5f, 0, 0.5f), CharacterAge.Adult, false);
		Wear(mother, dress);
		mother.GetComponent<CharacterOutfit>().isAllowedToChangeOutfit = false;

		// A baby, its food, its rattle (a giggle when dragged over a baby) and a baby suit.
		Person("Baby", room, V(0f, 0.5f, 1.5f), CharacterAge.Baby, CharacterGender.Male);
		var puree = Item("Puree", room, V(0.5f, 1f, 2f));
		Food(puree, CharacterAge.Baby);
		Disposable(puree);
		var rattle = Item("Rattle", room, V(-1f, 1f, 2f));
		var giggle = Add<PlayClipOnCharacterDrag>(rattle.gameObject);
		giggle.characterAge = CharacterAge.Baby;
		giggle.characterBodyPart = CharacterBodyPart.None;
		giggle.clipOnCharacterDrag = Clip("BabyGiggle");
		Outfit("BabySuit", room, V(-1.5f, 1f, 2f), CharacterAge.Baby, true);
		Outfit("Gown", room, V(-2.5f, 1f, 2f), CharacterAge.None, false);
	}

	#endregion

	#region Kids room

	static void BuildKidsRoom(Hospital h, Transform room)
	{
		// Height meter and a bed whose monitor only answers while a kid lies in it.
		var heighter = Captor("HeightMeter", room, V(-3f, 0, 3f), true, true);
		Add<KidsHeighter>(heighter.gameObject).heighterMeasure = Obj("Measure", heighter.transform).transform;
		var bed = Captor("Bed", room, V(2.5f, 0.5f, 3f), true, true);
		var bedReceiver = Add<KidsBedCharacterReceiver>(bed.gameObject);
		bedReceiver.screenMonitor = Solid("Monitor", bed.transform, V(0.8f, 1.5f, 0.5f));
		var monitorLock = Add<AddLogicLockerOnCharacterCaptorEvent>(bed.gameObject);
		monitorLock.logicLockerCollider = Locker(bedReceiver.screenMonitor);
		monitorLock.addLockOnCapture = false;
		monitorLock.addLockOnAwake = true;

		// Toys and care: toy ambulance, hair brush, cap and glasses.
		var toy = Item("ToyAmbulance", room, V(-1f, 0.5f, 2f));
		Add<AmbulanceTouchEvents>(toy.gameObject).ambulance = toy.view.transform;
		Storable(toy, StorableType.None);
		Add<WearableProperty>(toy.gameObject).bodyPart = CharacterBodyPart.None;
		Add<HairBrushCharacterInteraction>(Item("Brush", room, V(-0.5f, 1f, 2f)).gameObject);
		var cap = Item("Cap", room, V(0f, 1f, 2f));
		Add<WearableProperty>(cap.gameObject).bodyPart = CharacterBodyPart.Head;
		var capClip = Add<PlayClipOnWearableEvent>(cap.gameObject);
		capClip.onWearedClip = Clip("CapOn");
		capClip.onReleasedClip = Clip("CapOff");
		var glasses = Item("Glasses", room, V(0.5f, 1f, 2f));
		Add<WearableProperty>(glasses.gameObject).bodyPart = CharacterBodyPart.Face;
		var glassesClip = Add<PlayClipOnWearableEvent>(glasses.gameObject);
		glassesClip.onWearedClip = Clip("GlassesOn");
		glassesClip.onReleasedClip = Clip("GlassesOff");

		// Outfits: the kid wears clothes; pyjamas to change into.
		var kid = Person("Kid", room, V(-1.5f, 0, 0.5f), CharacterAge.Kid, CharacterGender.Female);
		Wear(kid, Outfit("KidClothes", room, V(-1.5f, 0, 0.5f), CharacterAge.None, true));
		Outfit("Pajamas", room, V(1f, 1f, 2f), CharacterAge.None, false);
		Person("Teen", room, V(0f, 0, 0.5f), CharacterAge.Teen, CharacterGender.Male);
		Person("Doctor", room, V(1.5f, 0, 0.5f), CharacterAge.Adult, CharacterGender.Female);
	}

	#endregion
}
