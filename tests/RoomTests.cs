// The rooms, one test a room job, played through the example's Hospital scene.
using UnityEngine;
using Xunit;

public class RoomTests
{
	// Full version: every room can be entered without the lock.
	internal static string Play() { return Game.ToPlaying("--full-version"); }
	internal static GameObject F(string path) { return Game.Find(path); }
	internal static T C<T>(string path) where T : Component { return Game.Get<T>(path); }
	internal static bool On(string path) { return Game.Find(path).activeSelf; }
	internal static bool Solid(string path) { return Game.Find(path).GetComponent<Collider>().enabled; }
	internal static Transform Parent(string path) { return Game.Find(path).transform.parent; }
	internal static Vector3 Local(string path) { return Game.Find(path).transform.localPosition; }
	internal static Vector3 Rot(string path) { return Game.Find(path).transform.localEulerAngles; }
	/// <summary>
	/// Reads the state name from the Animator under the character's View/Model.
	/// </summary>
	internal static string Anim(string character) { return Game.Find(character + "/View/Model").GetComponent<Animator>().stateName; }
	/// <summary>
	/// The piece count is one more than the matches, e.g. "x a x" split on "x" gives 3 pieces, so 2
	/// matches.
	/// </summary>
	internal static int Count(string output, string line) { return output.Split(line).Length - 1; }
	internal static void Near(Vector3 expected, Vector3 actual)
	{
		// Angles are compared as Unity reports them, 0 to 360, so -45° must be given as 315°. A
		// difference of 0.02 or more fails.
		Assert.True((expected - actual).magnitude < 0.02f, "expected " + expected + " got " + actual);
	}
	/// <summary>Drags item over target and drops it there; returns what it printed.</summary>
	internal static string Put(string item, string target, float wait = 0.1f)
	{
		// The default 0.1 s lets the drop settle; the printed output of all four commands is
		// returned.
		return Game.Run("drag " + item, "over " + target, "drop", "wait " + wait);
	}

	/// <summary>
	/// Takes an item to another room: held while the camera starts moving there and let go at once,
	/// it drops into the new actual location (a held item hides with its room at the end of a move).
	/// </summary>
	internal static void Carry(string item, string location)
	{
		var target = C<LocationNavigationController>(location);
		Game.Run("drag " + item);
		Game.Call(() => SceneNavigationController.I.MoveToLocation(target));
		// 1.2 s covers the camera move, so the item lies in the new location afterwards.
		Game.Run("drop", "wait 1.2");
	}

	[Fact]
	public void AtmTapPopsTheTopBillAndTakingItFreesTheAtm()
	{
		Play();
		string output = Game.Run("tap Lobby/ATM", "wait 0.6");
		Assert.Contains("[sound] atmOnTap", output);
		// A tap pops only the top bill forward; the bill below stays hidden.
		Near(new Vector3(0, -0.26f, -0.26f), Local("Lobby/ATM/Bills/Bill3"));
		Assert.True(On("Lobby/ATM/Bills/Bill3") && !On("Lobby/ATM/Bills/Bill2"));
		// A second tap while a bill is out shows no further bill.
		Game.Run("tap Lobby/ATM", "wait 0.6");
		Assert.False(On("Lobby/ATM/Bills/Bill2"));
		// Bills are taken from the top, Bill3 down to Bill1. Empty shows only after the last, and
		// a tap sounds only while bills remain.
		for (int i = 3; i >= 1; i--)
		{
			Put("Lobby/ATM/Bills/Bill" + i, "Lobby/Background");
			Assert.Equal("Interactables", Parent("Lobby/Interactables/Bill" + i).name);
			Assert.Equal(i == 1, On("Lobby/ATM/Empty"));
			Assert.Equal(i > 1, Game.Run("tap Lobby/ATM", "wait 0.6").Contains("[sound] atmOnTap"));
		}
	}

	[Fact]
	public void PrinterTapSlidesASheetAndADisposedSheetGoesBackHidden()
	{
		Play();
		string output = Game.Run("tap Lobby/Printer", "wait 1.1");
		Assert.Contains("[sound] printerOnTap", output);
		Near(new Vector3(0, -0.17f, -0.56f), Local("Lobby/Printer/Papers/Sheet2"));
		Assert.True(On("Lobby/Printer/Papers/Sheet2") && On("Lobby/Printer/PaperView"));
		Game.Run("tap Lobby/Printer", "wait 1.1");
		// While a sheet is out, another tap prints nothing more.
		Assert.False(On("Lobby/Printer/Papers/Sheet1"));
		Put("Lobby/Printer/Papers/Sheet2", "Lobby/Background");
		Game.Run("tap Lobby/Printer", "wait 1.1");
		Assert.True(On("Lobby/Printer/Papers/Sheet1") && !On("Lobby/Printer/PaperView"));
		// Disposing the sheet returns it to the printer hidden, and the paper view shows again.
		Put("Lobby/Interactables/Sheet2", "Lobby/TrashBin", 0.5f);
		Assert.False(On("Lobby/Printer/Papers/Sheet2"));
		Assert.True(On("Lobby/Printer/PaperView"));
	}

	[Fact]
	public void AmbulanceArrivesSilentlyThenRidesAwayAndComesBackWithItsPatient()
	{
		string output = Play();
		// The first arrival happens during Play and must print no ambulance sound.
		Assert.DoesNotContain("[sound] ambulance", output);
		var ambulance = C<AmbulanceController>("Ambulance/Road/Ambulance");
		Assert.True(ambulance.isWaiting);
		Game.MoveTo("Ambulance");
		// The second tap, 1 s into departure, is ignored, so the door closes only once.
		output = Game.Run("tap Ambulance/Road/Ambulance", "wait 1", "tap Ambulance/Road/Ambulance");
		Assert.Equal(1, Count(output, "[sound] ambulanceCloseDoor"));
		Assert.False(ambulance.isWaiting || Solid("Ambulance/Road/Ambulance/StretcherSlot"));
		Assert.False(On("Ambulance/Road/Ambulance/Seat"));
		output = Game.Run("wait 4");
		// At 4 s the ambulance is away from its stop at z 5.15; within 15 s in all it is back,
		// waiting, with a patient seated.
		Assert.NotEqual(5.15f, Local("Ambulance/Road/Ambulance").z, 1);
		output += Game.Run("wait 11");
		Assert.Contains("[sound] ambulanceOpenDoor", output);
		Assert.True(ambulance.isWaiting && Solid("Ambulance/Road/Ambulance/Seat") && On("Ambulance/Road/Ambulance/Seat"));
		Near(new Vector3(27.3f, 0, 5.15f), Local("Ambulance/Road/Ambulance"));
		var seat = C<CharacterCaptor>("Ambulance/Road/Ambulance/Seat");
		Assert.Same(C<Interactable>("Ambulance/Road/Ambulance/Seat/Patient"), seat.characterCaptured);
		Near(Vector3.zero, Local("Ambulance/Road/Ambulance/Seat/Patient"));
	}

	[Fact]
	public void AStoredStretcherFoldsItsWheelsAndHidesTheWheelchairPlace()
	{
		Play();
		Game.MoveTo("Ambulance");
		string output = Put("Ambulance/Stretcher", "Ambulance/Road/Ambulance/StretcherSlot", 0.4f);
		Assert.Contains("[sound] StretcherIn", output);
		// A stored stretcher folds its wheels to 90° and hides the wheelchair slot; taking it out
		// reverses both.
		Near(new Vector3(90, 0, 0), Rot("Ambulance/Road/Ambulance/StretcherSlot/Stretcher/View/Wheel1"));
		Assert.False(On("Ambulance/Road/Ambulance/WheelchairSlot"));
		output = Put("Ambulance/Road/Ambulance/StretcherSlot/Stretcher", "Ambulance/Background", 0.4f);
		Assert.Contains("[sound] StretcherOut", output);
		Near(Vector3.zero, Rot("Ambulance/Interactables/Stretcher/View/Wheel4"));
		Assert.True(On("Ambulance/Road/Ambulance/WheelchairSlot"));
	}

	[Fact]
	public void ToyAmbulanceDroppedFreeSpinsAndSquashes()
	{
		Play();
		Game.MoveTo("KidsRoom");
		Put("KidsRoom/ToyAmbulance", "KidsRoom/Background", 0.25f);
		var toy = C<Interactable>("KidsRoom/Interactables/ToyAmbulance");
		// During the spin and squash the toy is busy and kinematic; after 2 s it is free and back
		// to scale 1.
		Assert.True(toy.isBusy && toy.interactableRigidbody.isKinematic);
		Assert.NotEqual(1f, toy.view.transform.localScale.y, 2);
		Assert.NotEqual(0f, toy.view.transform.localEulerAngles.y, 1);
		Game.Run("wait 2");
		Assert.False(toy.isBusy || toy.interactableRigidbody.isKinematic);
		Near(Vector3.one, toy.view.transform.localScale);
	}

	[Fact]
	public void ElevatorButtonClosesLightsAndCarriesTheRidersToTheFloor()
	{
		Play();
		string output = Game.Run("tap Lobby/ToElevator", "wait 3.8");
		// The guide clip plays only on the first elevator ride; HasPlayDianti then stays 1, so the
		// second ride below is silent.
		Assert.Contains("[sound] YindaoDianti", output);
		Assert.Contains("[sound] elevatorOnFloor", output);
		Assert.Contains("[sound] Yindao3", output);
		Assert.Equal(-1.77f, Local("Elevator0/Shaft/DoorL").x, 2);
		Put("Lobby/Dad", "Elevator0/Shaft/Cabin/SpotL");
		output = Game.Run("tap Elevator0/Panel/Floor1", "wait 0.8");
		// Within 0.8 s the doors close to 0 and the light moves to the Floor1 button.
		Assert.Equal(0f, Local("Elevator0/Shaft/DoorL").x, 1);
		Near(Local("Elevator0/Panel/Floor1"), Local("Elevator0/Panel/Light"));
		output += Game.Run("wait 3.7");
		var dad = C<CharacterProperty>("Elevator1/Shaft/Cabin/SpotL/Dad");
		Assert.Same(C<LocationNavigationController>("Elevator1"), dad.characterLocation);
		Near(new Vector3(0, 0, 3.75f), Local("Elevator1/Shaft/Cabin"));
		Assert.Equal(1.77f, Local("Elevator1/Shaft/DoorR").x, 2);
		Assert.Contains("[sound] elevatorOnFloor", output);
		Assert.DoesNotContain("YindaoDianti", output);
		Assert.Equal(1, PlayerPrefs.GetInt("HasPlayDianti"));
	}

	[Fact]
	public void ElevatorStretcherAndSpotsLockEachOther()
	{
		Play();
		Game.MoveTo("Ambulance");
		Carry("Ambulance/Stretcher", "Elevator0");
		Put("Elevator0/Interactables/Stretcher", "Elevator0/Shaft/Cabin/StretcherSlot");
		// The stored stretcher turns off the spots, the wheelchair places and its own bed, and
		// turns on the Front colliders.
		Assert.False(Solid("Elevator0/Shaft/Cabin/SpotL") || Solid("Elevator0/Shaft/Cabin/SpotR"));
		Assert.False(Solid("Elevator0/Shaft/Cabin/WheelchairL") || Solid("Elevator0/Shaft/Cabin/WheelchairR"));
		Assert.False(Solid("Elevator0/Shaft/Cabin/StretcherSlot/Stretcher/Bed"));
		Assert.True(Solid("Elevator0/Shaft/Cabin/Front/SpotL") && Solid("Elevator0/Shaft/Cabin/Front/WheelR"));
		Put("Elevator0/Shaft/Cabin/StretcherSlot/Stretcher", "Elevator0/Background");
		Assert.True(Solid("Elevator0/Shaft/Cabin/SpotL") && Solid("Elevator0/Shaft/Cabin/WheelchairR"));
		Assert.True(Solid("Elevator0/Interactables/Stretcher/Bed"));
		Assert.False(Solid("Elevator0/Shaft/Cabin/Front/SpotL") || Solid("Elevator0/Shaft/Cabin/Front/WheelR"));
		// A rider on SpotR locks the stretcher slot and WheelchairR, and turns on
		// Front/WheelchairR.
		Put("Lobby/Teen", "Elevator0/Shaft/Cabin/SpotR");
		Assert.False(Solid("Elevator0/Shaft/Cabin/StretcherSlot") || Solid("Elevator0/Shaft/Cabin/WheelchairR"));
		Assert.True(Solid("Elevator0/Shaft/Cabin/WheelchairL") && Solid("Elevator0/Shaft/Cabin/Front/WheelchairR"));
		Put("Elevator0/Shaft/Cabin/SpotR/Teen", "Elevator0/Background");
		Assert.True(Solid("Elevator0/Shaft/Cabin/StretcherSlot") && Solid("Elevator0/Shaft/Cabin/WheelchairR"));
		Assert.False(Solid("Elevator0/Shaft/Cabin/Front/WheelchairR"));
	}

	[Fact]
	public void AJugHeldOverACupPoursAfterHalfASecondAndLiftingCancels()
	{
		Play();
		var mug = C<DrinkableProperty>("Lobby/Mug");
		// Lifting the jug within 0.3 s cancels the pour, so the mug stays empty.
		Game.Run("drag Lobby/WaterJug", "over Lobby/Mug", "wait 0.3", "drop", "wait 0.5");
		Assert.Equal(0f, mug.drinkAmount);
		Assert.False(On("Lobby/Mug/View/Water"));
		// Held 0.8 s, the jug tilts to 60° and fills the mug to 100.
		Game.Run("drag Lobby/Interactables/WaterJug", "over Lobby/Mug", "wait 0.8");
		Assert.Equal(100f, mug.drinkAmount);
		Assert.True(On("Lobby/Mug/View/Water"));
		Near(new Vector3(0, 0, 60), Rot("Lobby/Interactables/WaterJug/View"));
		Game.Run("drop");
		Near(Vector3.zero, Local("Lobby/Interactables/WaterJug/View"));
	}

	[Fact]
	public void AFilledCupHeldAtAFaceDrainsThenShowsNoDrink()
	{
		Play();
		var cup = C<DrinkableProperty>("Lobby/Cup");
		Game.Run("drag Lobby/Cup", "over Lobby/Dad/Face", "wait 1");
		Assert.Equal("OpeningMouth", Anim("Lobby/Dad"));
		// After 1 s at the face the cup holds 70 to 80; 3.1 s more drains it to 0 and the
		// character goes idle.
		Assert.InRange(cup.drinkAmount, 70f, 80f);
		string output = Game.Run("wait 3.1");
		Assert.Equal(0f, cup.drinkAmount);
		Assert.False(On("Lobby/Cup/View/Water"));
		Assert.Contains("[sound] DrinkEmpty", output);
		Assert.Equal("Idle", Anim("Lobby/Dad"));
		Game.Run("drop");
	}

	[Fact]
	public void FoodDroppedAtAFaceIsEatenAndGoesBackToItsPool()
	{
		Play();
		Game.MoveTo("Restaurant");
		Game.Run("drag Restaurant/Apple", "over Restaurant/Kid/Face");
		Assert.Equal("OpeningMouth", Anim("Restaurant/Kid"));
		Game.Run("drop", "wait 0.2");
		Assert.Equal("Eating", Anim("Restaurant/Kid"));
		// The apple shrinks while eaten; by 0.9 s it is back in its pool at full scale, 4 items in
		// the pool.
		Assert.InRange(C<Interactable>("Restaurant/Apple").view.transform.localScale.x, 0.1f, 0.9f);
		Game.Run("wait 0.7");
		Assert.False(On("Restaurant/Fruits/Apple"));
		Assert.Equal(4, C<InteractablesPool>("Restaurant/Fruits").GetPoolChildCount());
		Near(Vector3.one, C<Interactable>("Restaurant/Fruits/Apple").view.transform.localScale);
	}

	[Fact]
	public void AHairBrushOverAHeadTogglesTheHaircutEverySecond()
	{
		Play();
		Game.MoveTo("KidsRoom");
		// Every second under the brush moves to the next haircut: 2, then 3. Dropping the brush
		// stops it.
		string output = Game.Run("drag KidsRoom/Brush", "over KidsRoom/Kid/Head", "wait 1.05");
		Assert.True(On("KidsRoom/Kid/View/Hair/Haircut2") && !On("KidsRoom/Kid/View/Hair/Haircut1"));
		Assert.Contains("[sound] OnSuccess", output);
		Assert.True(On("Effects/Success/Success0"));
		Game.Run("wait 1");
		Assert.True(On("KidsRoom/Kid/View/Hair/Haircut3"));
		Game.Run("drop", "wait 1.5");
		Assert.True(On("KidsRoom/Kid/View/Hair/Haircut3"));
	}

	[Fact]
	public void AnOutfitDroppedOnTheBodyIsWornAndTheOldOneFallsOut()
	{
		Play();
		Game.MoveTo("KidsRoom");
		Assert.Equal("BodyUp", Parent("KidsRoom/Kid/View/Bones/BodyUp/KidClothesTop").name);
		// The new outfit goes on BodyUp and hides the torso; the old one falls out as a free
		// interactable.
		string output = Put("KidsRoom/Pajamas", "KidsRoom/Kid/Touch");
		Assert.Contains("[sound] OnSuccess", output);
		Assert.NotNull(Engine.Find("KidsRoom/Kid/View/Bones/BodyUp/PajamasTop"));
		Assert.False(On("KidsRoom/Pajamas") || On("KidsRoom/Kid/View/Torso"));
		Assert.True(On("KidsRoom/Interactables/KidClothes"));
		Assert.NotNull(Engine.Find("KidsRoom/Interactables/KidClothes/View/Parts/KidClothesTop"));
		Assert.True(On("Effects/Clothes/Clothes0"));
	}

	[Fact]
	public void AWearableIsWornOnItsPartAndTakenOff()
	{
		Play();
		Game.MoveTo("KidsRoom");
		string output = Put("KidsRoom/Cap", "KidsRoom/Teen/Head");
		Assert.Contains("[sound] CapOn", output);
		var cap = C<WearableProperty>("KidsRoom/Teen/View/HeadContainer/Cap");
		Assert.Same(C<CharacterProperty>("KidsRoom/Teen"), cap.characterWearingThis);
		output = Put("KidsRoom/Glasses", "KidsRoom/Teen/Face");
		Assert.Contains("[sound] GlassesOn", output);
		Assert.NotNull(Engine.Find("KidsRoom/Teen/View/MouthContainer/Glasses"));
		// Taking the cap off clears the wearer and returns the cap under Interactables.
		output = Put("KidsRoom/Teen/View/HeadContainer/Cap", "KidsRoom/Background");
		Assert.Contains("[sound] CapOff", output);
		Assert.Null(cap.characterWearingThis);
		Assert.Equal("Interactables", cap.transform.parent.name);
	}

	[Fact]
	public void OvenHeatsStoredFoodAndOpensAgain()
	{
		Play();
		Game.MoveTo("Restaurant");
		string output = Put("Restaurant/Apple", "Restaurant/Oven/Plate", 0.5f);
		Assert.Contains("[sound] OvenIn", output);
		Assert.Contains("[sound] ovenWorking", output);
		Near(Vector3.zero, Rot("Restaurant/Oven/Door"));
		// While heating, the plate and door colliders are off; 4 s later the door opens to 270°
		// and both turn back on.
		Assert.False(Solid("Restaurant/Oven/Plate") || Solid("Restaurant/Oven/Door"));
		output = Game.Run("wait 4");
		Assert.Contains("[sound] ovenEnded", output);
		Assert.True(C<ParticleSystem>("Restaurant/Oven/Steam").isPlaying);
		Game.Run("wait 0.5");
		Near(new Vector3(0, 270, 0), Rot("Restaurant/Oven/Door"));
		Assert.True(Solid("Restaurant/Oven/Plate") && Solid("Restaurant/Oven/Door"));
	}

	[Fact]
	public void KibbleBoxOverTheBowlTiltsAndPoursUntilLifted()
	{
		Play();
		Game.MoveTo("Hallway");
		Game.Run("drag Hallway/Kibbles", "over Hallway/Bowl", "wait 0.2");
		// Over the bowl the box tilts to 315° and pours; lifting restores the tilt and stops the
		// particles.
		Near(new Vector3(0, 0, 315), Rot("Hallway/Kibbles/View"));
		Assert.True(On("Hallway/Kibbles/View/KibbleParticles"));
		Game.Run("drop");
		Near(Vector3.zero, Rot("Hallway/Interactables/Kibbles/View"));
		Assert.False(On("Hallway/Interactables/Kibbles/View/KibbleParticles"));
	}

	[Fact]
	public void HeightMeterMeasuresTheCapturedCharacter()
	{
		Play();
		Game.MoveTo("KidsRoom");
		Put("KidsRoom/Kid", "KidsRoom/HeightMeter", 0.4f);
		// The kid measures 0.3. The baby's measure moves toward 0, passing between at 0.2 s and
		// reaching 0 by 0.6 s.
		Assert.Equal(0.3f, Local("KidsRoom/HeightMeter/Measure").y, 2);
		Put("KidsRoom/HeightMeter/Kid", "KidsRoom/Background");
		Game.MoveTo("Maternity");
		Carry("Maternity/Baby", "KidsRoom");
		Put("KidsRoom/Baby", "KidsRoom/HeightMeter", 0.2f);
		Assert.InRange(Local("KidsRoom/HeightMeter/Measure").y, 0.001f, 0.29f);
		Game.Run("wait 0.4");
		Assert.Equal(0f, Local("KidsRoom/HeightMeter/Measure").y, 2);
	}

	[Fact]
	public void KidsBedReceiverDoesNothingButTheCaptorSeatsTheKid()
	{
		Play();
		Game.MoveTo("KidsRoom");
		// The bed receiver plays no sound; only the captor seats the kid.
		string output = Put("KidsRoom/Kid", "KidsRoom/Bed", 1);
		Assert.DoesNotContain("[sound]", output);
		Near(Vector3.zero, Local("KidsRoom/Bed/Kid"));
	}

	[Fact]
	public void AFlaskOverTheBeakerPoursItsColourAndTheStoredBeakerSteams()
	{
		Play();
		Game.MoveTo("Lab");
		var steam = C<ParticleSystem>("Lab/Stand/Beaker/View/Steam");
		string output = Game.Run("drag Lab/Flask1", "over Lab/Stand/Beaker", "wait 0.2");
		Assert.Contains("[sound] liquidRefill", output);
		Assert.True(On("Lab/Stand/Beaker/View/Contents/Green") && !On("Lab/Stand/Beaker/View/Contents/Purple") && On("Lab/Stand/Beaker/View/Contents/Glass"));
		// The steam takes the poured flask's colour.
		Assert.Equal(new Color(0.65f, 1f, 0.24f), steam.main.startColor.color);
		Near(new Vector3(0, 0, 60), Rot("Lab/Flask1/View"));
		Game.Run("drop");
		Put("Lab/Stand/Beaker", "Lab/Background");
		// The steam plays only while the beaker is stored on the stand.
		Put("Lab/Interactables/Beaker", "Lab/Stand");
		Assert.True(steam.isPlaying);
		Put("Lab/Stand/Beaker", "Lab/Background");
		Assert.False(steam.isPlaying);
	}

	[Fact]
	public void CentrifugeSpinsAStoredTubeAndOpensAgain()
	{
		Play();
		Game.MoveTo("Lab");
		// Waiting 0 s shows the slot collider turns off as soon as the tube is stored.
		Put("Lab/Tube1", "Lab/Centrifuge/Slots/Slot", 0);
		Assert.False(Solid("Lab/Centrifuge/Slots/Slot"));
		string output = Game.Run("wait 0.4");
		Near(Vector3.zero, Rot("Lab/Centrifuge/Top"));
		Assert.Contains("[sound] centrifugeSpin", output);
		output = Game.Run("wait 2.4");
		Assert.Contains("[sound] centrifugeOpen", output);
		Near(new Vector3(45, 0, 0), Rot("Lab/Centrifuge/Top"));
		Assert.True(Solid("Lab/Centrifuge/Slots/Slot"));
		Assert.NotNull(Engine.Find("Lab/Centrifuge/Slots/Slot/Tube1"));
	}

	[Fact]
	public void HealerCuresACapturedInfectedCharacter()
	{
		Play();
		Game.MoveTo("Lab");
		var disease = C<CharacterDisease>("Lab/Patient");
		var particles = C<ParticleSystem>("Lab/Healer/Particles");
		Assert.False(particles.isPlaying);
		string output = Game.Run("drag Lab/Patient", "over Lab/Healer", "wait 1");
		Assert.Contains("[sound] healerDoorOpen", output);
		Near(new Vector3(0, 90, 0), Rot("Lab/Healer/DoorL"));
		output = Game.Run("drop", "wait 1.1");
		Assert.Contains("[sound] healerDoorClose", output);
		Assert.Contains("[sound] healerWorking", output);
		// During healing the patient is still infected and the healer collider is off.
		Assert.True(On("Lab/Healer/On") && particles.isPlaying && disease.isInfected && !Solid("Lab/Healer"));
		output = Game.Run("wait 4");
		// After 4 s the patient is cured, the virus lies at VirusSpot, and the door opens again.
		Assert.False(disease.isInfected || On("Lab/Healer/On") || particles.isPlaying);
		Assert.True(On("Lab/Interactables/Virus") && On("Effects/Cure/Cure0") && Solid("Lab/Healer"));
		Near(F("Lab/Healer/VirusSpot").transform.position, F("Lab/Interactables/Virus").transform.position);
		Assert.Contains("[sound] healerDoorOpen", output);
	}

	[Fact]
	public void EachHoloTapHidesOrShowsTheScreen()
	{
		Play();
		Game.MoveTo("Lab");
		Game.Run("tap Lab/Holo", "wait 0.5");
		// Odd taps shrink the screen to 0.7 and lower it to -1.2; even taps restore it.
		Near(new Vector3(0.7f, 0.7f, 0.7f), F("Lab/Holo/Screen").transform.localScale);
		Assert.Equal(-1.2f, Local("Lab/Holo/Screen").y, 2);
		Game.Run("tap Lab/Holo", "wait 0.5");
		Near(Vector3.one, F("Lab/Holo/Screen").transform.localScale);
		Assert.Equal(0f, Local("Lab/Holo/Screen").y, 2);
	}

	[Fact]
	public void ScannerSlidesTheCapturedCharacterInScansAndUnlocks()
	{
		Play();
		Game.MoveTo("Lab");
		string output = Put("Lab/Nurse", "Lab/Scanner/Bed", 2);
		Assert.Contains("[sound] servoArm1", output);
		Assert.Contains("[sound] servoArm2", output);
		// The bed slides in and scans. By 3.5 s the scan light is off; by 5.5 s in all the bed is
		// back at z -2.85 and solid.
		Assert.Equal(-1.4f, Local("Lab/Scanner/Bed").z, 2);
		Assert.Equal(0.4f, Local("Lab/Scanner/Bed").y, 2);
		Assert.True(On("Lab/Scanner/On") && !Solid("Lab/Scanner/Bed"));
		Game.Run("wait 3.5");
		Assert.False(On("Lab/Scanner/On"));
		Game.Run("wait 2");
		Near(new Vector3(0, 0, -2.85f), Local("Lab/Scanner/Bed"));
		Assert.True(Solid("Lab/Scanner/Bed"));
	}

	[Fact]
	public void XRayIsOnWhileACharacterStandsInIt()
	{
		Play();
		Game.MoveTo("Lab");
		string output = Put("Lab/Nurse", "Lab/XRay");
		Assert.Contains("[sound] xRayOn", output);
		// The x-ray is on only while someone stands in it; the neon shows otherwise.
		Assert.True(On("Lab/XRay/On") && !On("Lab/XRay/Neon"));
		Put("Lab/XRay/Nurse", "Lab/Background");
		Assert.True(!On("Lab/XRay/On") && On("Lab/XRay/Neon"));
	}

	[Fact]
	public void LaptopLidOpensWhilePressed()
	{
		Play();
		// The lid stays open only while pressed and closes on release.
		Game.Run("press Lobby/Laptop", "wait 0.3");
		Near(new Vector3(270, 0, 0), Rot("Lobby/Laptop/View/Lid"));
		Game.Run("release", "wait 0.3");
		Near(Vector3.zero, Rot("Lobby/Laptop/View/Lid"));
	}

	[Fact]
	public void AHeldStrollerDrawsItsBabyOnTopAndUntouchable()
	{
		Play();
		Game.MoveTo("Maternity");
		var baby = C<Interactable>("Maternity/Stroller/Basket/Newborn");
		Game.Run("drag Maternity/Stroller", "over Maternity/Background");
		// While the stroller is held, its baby is drawn on top and cannot be touched; the drop
		// restores both.
		Assert.Equal(baby.onTopLayer, F("Maternity/Stroller/Basket/Newborn/View/Model").layer);
		Assert.False(On("Maternity/Stroller/Basket/Newborn/Touch") || Solid("Maternity/Stroller/Basket"));
		Game.Run("drop");
		Assert.Equal(baby.oldLayer, baby.view.layer);
		Assert.True(baby.touchDetector.activeSelf && Solid("Maternity/Interactables/Stroller/Basket"));
	}

	[Fact]
	public void MicroscopeShowsTheStoredPlatesScreen()
	{
		Play();
		Game.MoveTo("Lab");
		string output = Put("Lab/Plate1", "Lab/Microscope");
		Assert.Contains("[sound] PlateIn", output);
		// Each plate has its own screen, and only one screen shows at a time.
		Assert.True(On("Lab/Microscope/Screen2") && !On("Lab/Microscope/Screen1") && !On("Lab/Microscope/Screen3"));
		output = Put("Lab/Microscope/Plate1", "Lab/Background");
		Assert.Contains("[sound] PlateOut", output);
		Assert.False(On("Lab/Microscope/Screen2"));
	}

	[Fact]
	public void DraggingFromAPoolTakesAnItemInTheSameDrag()
	{
		Play();
		string output = Game.Run("drag Lobby/Glasses", "over Lobby/Background", "drop");
		// The first drag from the glasses pool takes the paper glass and plays the guide clip;
		// later drags do not.
		Assert.Contains("[sound] YindaoShuibei", output);
		Assert.True(On("Lobby/Interactables/Glass_Paper"));
		Near(Local("Lobby/Background"), Local("Lobby/Interactables/Glass_Paper"));
		Assert.True(On("Lobby/GlassStack/View2") && !On("Lobby/GlassStack/View3"));
		output = Game.Run("wait 2", "drag Lobby/Glasses", "over Lobby/Background", "drop");
		Assert.DoesNotContain("Yindao", output);
		Assert.True(On("Lobby/Interactables/Glass2") && !On("Lobby/GlassStack/View2"));
		// Two glasses taken leave one in the pool.
		Assert.Equal(1, C<InteractablesPool>("Lobby/Glasses").GetPoolChildCount());
	}

	[Fact]
	public void TrashBinOpensForADisposableAndDisposesItOnTheDrop()
	{
		Play();
		string output = Game.Run("drag Lobby/Cup", "over Lobby/TrashBin", "wait 0.4");
		Assert.Contains("[sound] BinOpen", output);
		Near(new Vector3(280, 0, 0), Rot("Lobby/TrashBin/Cover"));
		output = Game.Run("drop");
		Assert.Contains("[sound] BinDispose", output);
		// The bin view squashes on the drop and is back at scale 1 a second later.
		Near(new Vector3(0.8f, 1.3f, 0.8f), F("Lobby/TrashBin/View").transform.localScale);
		Near(F("Lobby/TrashBin").transform.position + Vector3.up, F("Effects/Dust/Dust0").transform.position);
		Game.Run("wait 1");
		var cup = C<Interactable>("Lobby/Cup");
		Assert.False(cup.gameObject.activeSelf);
		// Taken by the bin, so it never fell free into the room.
		Assert.True(cup.interactableRigidbody.isKinematic);
		Near(Vector3.one, F("Lobby/TrashBin/View").transform.localScale);
		// The laptop is not disposable: the bin neither opens nor takes it.
		output = Game.Run("drag Lobby/Laptop", "over Lobby/TrashBin", "wait 0.4", "drop");
		Assert.DoesNotContain("[sound] Bin", output);
		Assert.True(On("Lobby/Interactables/Laptop"));
	}

	[Fact]
	public void AnEmptyTrayDroppedOnTheReturnGoesBackToThePool()
	{
		Play();
		Game.MoveTo("Restaurant");
		Game.Run("drag Restaurant/Trays", "over Restaurant/TrayReturn");
		// Over the return, the stack's top view is hidden; the drop brings it back with the tray
		// in the pool, 3 items in all.
		Assert.False(On("Restaurant/TrayStack/View3"));
		Game.Run("drop", "wait 0.4");
		Assert.False(On("Restaurant/Trays/Tray1"));
		Assert.Equal(3, C<InteractablesPool>("Restaurant/Trays").GetPoolChildCount());
		Assert.True(On("Restaurant/TrayStack/View3"));
		// The returned view drops from above and settles at 0.12 after about 0.6 s.
		Assert.InRange(Local("Restaurant/TrayStack/View3").y, 0.2f, 0.99f);
		Game.Run("wait 0.2");
		Assert.Equal(0.12f, Local("Restaurant/TrayStack/View3").y, 2);
	}

	[Fact]
	public void UltrasoundShowsTheScanOfTheCapturedCharacter()
	{
		Play();
		Game.MoveTo("Maternity");
		Put("Maternity/MotherToBe", "Maternity/Ultrasound");
		Game.Run("press Maternity/Transducer");
		// A press without a drag shows NoCharacter and plays the particles.
		Assert.True(On("Maternity/Monitor/NoCharacter") && C<ParticleSystem>("Maternity/Monitor/Particles").isPlaying);
		Game.Run("release", "drag Maternity/Transducer", "over Maternity/Ultrasound");
		Assert.True(On("Maternity/Monitor/Pregnant") && !On("Maternity/Monitor/NoCharacter"));
		Game.Run("wait 1.1");
		// The pregnant scan shows for about a second, then the monitor falls back to NoCharacter.
		Assert.True(On("Maternity/Monitor/NoCharacter") && !On("Maternity/Monitor/Pregnant"));
		Game.Run("drop");
		Assert.False(On("Maternity/Monitor/NoCharacter") || C<ParticleSystem>("Maternity/Monitor/Particles").isPlaying);
	}

	[Fact]
	public void WcSignIsBusyWhileSomeoneIsOnTheWcOrTheStandingSpot()
	{
		Play();
		Game.MoveTo("Hallway");
		Put("Hallway/Grandpa", "Hallway/WC", 0.4f);
		// The sign switch at 0.18 means busy and at -0.18 free. It stays busy while either the WC
		// or the standing spot is used.
		Assert.Equal(0.18f, Local("Hallway/WCSign/Switch").x, 2);
		Put("Hallway/Dog", "Hallway/Standing", 0.4f);
		string output = Put("Hallway/WC/Grandpa", "Hallway/Background", 0.4f);
		Assert.Contains("[sound] Flush", output);
		Assert.Equal(0.18f, Local("Hallway/WCSign/Switch").x, 2);
		Put("Hallway/Standing/Dog", "Hallway/Background", 0.4f);
		Assert.Equal(-0.18f, Local("Hallway/WCSign/Switch").x, 2);
	}

	[Fact]
	public void LogicLockersFollowStorageAndCaptorEvents()
	{
		Play();
		Game.MoveTo("Lab");
		// The stored beaker keeps the stand collider off; removing it turns the collider on.
		Assert.False(Solid("Lab/Stand"));
		Put("Lab/Stand/Beaker", "Lab/Background");
		Assert.True(Solid("Lab/Stand"));
		Put("Lab/Interactables/Beaker", "Lab/Stand");
		Assert.False(Solid("Lab/Stand"));
		Game.MoveTo("KidsRoom");
		// The bed's monitor is solid only while the kid is captured.
		Assert.False(Solid("KidsRoom/Bed/Monitor"));
		Put("KidsRoom/Kid", "KidsRoom/Bed");
		Assert.True(Solid("KidsRoom/Bed/Monitor"));
		Put("KidsRoom/Bed/Kid", "KidsRoom/Background");
		Assert.False(Solid("KidsRoom/Bed/Monitor"));
	}

	[Fact]
	public void ClipsPlayOnTouchHoldCaptureAndDrag()
	{
		Play();
		string output = Game.Run("press Lobby/Phone", "wait 2.5");
		Assert.Contains("[sound] PhoneRing", output);
		var ring = GameManager.I.soundKit.GetComponentsInChildren<AudioSource>();
		// The ring plays while the phone is held and stops on release.
		Assert.Contains(ring, s => s.isPlaying && s.clip.name == "PhoneRing");
		Game.Run("release");
		Assert.DoesNotContain(ring, s => s.isPlaying && s.clip.name == "PhoneRing");
		output = Game.Run("press Lobby/Bell", "wait 1.1", "release", "wait 1");
		// Holding the bell 1.1 s gives three dings in all.
		Assert.Equal(3, Count(output, "[sound] BellDing"));
		output = Put("Lobby/Dad", "Lobby/Chair");
		Assert.Contains("[sound] ChairSit", output);
		Assert.True(C<ParticleSystem>("Lobby/Chair/Sparkles").isPlaying);
		Assert.Contains("[sound] ChairStand", Put("Lobby/Chair/Dad", "Lobby/Background"));
	}

	[Fact]
	public void MainIsLoadedAdditivelyAndCharactersBelongToTheLocationTheyAreDroppedIn()
	{
		string output = Play();
		// Two pieces mean Main was loaded exactly once, and Boot stays loaded beside it.
		Assert.Equal(2, output.Split("[scene] loaded Main").Length);
		Assert.NotNull(Engine.Find("Boot"));
		var lobby = C<LocationNavigationController>("Lobby");
		var elevator0 = C<LocationNavigationController>("Elevator0");
		var dad = C<CharacterProperty>("Lobby/Dad");
		Assert.Same(lobby, dad.characterLocation);
		Game.MoveTo("Elevator0");
		// A character dropped in Elevator0 changes its location, its parent and Lobby's character
		// list.
		Put("Lobby/Dad", "Elevator0/Background");
		Assert.Same(elevator0, dad.characterLocation);
		Assert.Same(elevator0.transform, dad.transform.parent);
		Assert.DoesNotContain(dad, lobby.locationCharacters);
		Assert.Contains("= True", Game.Run("call Lobby LocationNavigationController.CheckIfCharacterIsInLocation Elevator0/Dad"));
		Assert.Contains("= False", Game.Run("call Hallway LocationNavigationController.CheckIfCharacterIsInLocation Elevator0/Dad"));
	}
}
