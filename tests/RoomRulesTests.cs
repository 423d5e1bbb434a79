// The rules the room jobs rest on: drop order, storages, captors, locks, pools, refusals.
using UnityEngine;
using Xunit;
using static RoomTests;

public class RoomRulesTests
{
	// ---------- drop order of Interactable ----------

	[Fact]
	public void ARefusedDropFallsFreeIntoTheActualLocation()
	{
		// Play, Put, C and the other helpers come from RoomTests.
		Play();
		Game.MoveTo("Elevator0");
		var jug = C<Interactable>("Lobby/WaterJug");
		// The mug is in Lobby while the actual location is Elevator0. The refused jug lands in
		// Elevator0's Interactables with physics on.
		Put("Lobby/WaterJug", "Lobby/Mug");
		Assert.Same(F("Elevator0/Interactables").transform, jug.transform.parent);
		Assert.False(jug.interactableRigidbody.isKinematic);
		Put("Lobby/Teen", "Lobby/Mug");
		// A refused character goes under the location itself, not under Interactables.
		Assert.Same(F("Elevator0").transform, Parent("Elevator0/Teen"));
	}

	[Fact]
	public void ACharacterLooksAtAnItemThatTakesItsPartAndStopsWhenItLeaves()
	{
		Play();
		Game.MoveTo("KidsRoom");
		// An item looks for its own part. The Face is not the Cap's part, so the look stops there,
		// and leaving the Head also ends it.
		Game.Run("drag KidsRoom/Cap", "over KidsRoom/Teen/Head");
		Assert.Equal("Looking", Anim("KidsRoom/Teen"));
		Game.Run("over KidsRoom/Teen/Face");
		Assert.Equal("Idle", Anim("KidsRoom/Teen"));
		Game.Run("over KidsRoom/Teen/Head", "over KidsRoom/Background", "drop");
		Assert.Equal("Idle", Anim("KidsRoom/Teen"));
		Assert.Null(C<WearableProperty>("KidsRoom/Interactables/Cap").characterWearingThis);
	}

	[Fact]
	public void ABusyItemIgnoresTouchesUntilItIsFree()
	{
		Play();
		// For about 0.1 s after the tap the popped bill is busy and the drag is ignored. By 0.5 s
		// it can be taken.
		Game.Run("tap Lobby/ATM", "wait 0.1");
		Put("Lobby/ATM/Bills/Bill3", "Lobby/Background");
		Assert.True(C<ATM_Money>("Lobby/ATM/Bills/Bill3").isOnAtm);
		Game.Run("wait 0.5");
		Put("Lobby/ATM/Bills/Bill3", "Lobby/Background");
		Assert.True(On("Lobby/Interactables/Bill3"));
	}

	// ---------- storages ----------

	[Fact]
	public void AStorageRefusesASecondItemAndOtherTypesUntilItsItemIsTakenAway()
	{
		Play();
		Game.MoveTo("Lab");
		// The microscope holds Plate0, so Plate2 and Tube1 are refused and stay free in the room.
		Put("Lab/Plate0", "Lab/Microscope");
		Put("Lab/Plate2", "Lab/Microscope");
		Put("Lab/Tube1", "Lab/Microscope");
		Assert.True(On("Lab/Interactables/Plate2") && On("Lab/Interactables/Tube1"));
		Assert.True(On("Lab/Microscope/Screen1") && !On("Lab/Microscope/Screen3"));
		// Dragging the stored plate frees the storage at the start of the drag, before any drop.
		Game.Run("drag Lab/Microscope/Plate0");
		Assert.Null(C<ReceiverStorage>("Lab/Microscope").storedInteractable);
		Assert.False(C<StorableProperty>("Lab/Microscope/Plate0").isStored);
		Game.Run("over Lab/Background", "drop");
		Put("Lab/Interactables/Plate2", "Lab/Microscope");
		Assert.True(On("Lab/Microscope/Screen3") && !On("Lab/Microscope/Screen1"));
		Assert.Same(C<Interactable>("Lab/Microscope/Plate2"), C<ReceiverStorage>("Lab/Microscope").storedInteractable);
	}

	// ---------- captors ----------

	[Fact]
	public void AnOccupiedCaptorRefusesASecondCharacterAndIsFreedByADrag()
	{
		Play();
		var chair = C<CharacterCaptor>("Lobby/Chair");
		var dad = C<CharacterProperty>("Lobby/Dad");
		Put("Lobby/Dad", "Lobby/Chair");
		Put("Lobby/Teen", "Lobby/Chair");
		// A refused character stays under Lobby, and the chair keeps Dad linked both ways.
		Assert.Same(F("Lobby").transform, Parent("Lobby/Teen"));
		Assert.Same(dad.GetComponent<Interactable>(), chair.characterCaptured);
		Assert.Same(chair, dad.characterCaptor);
		// Dragging the captured character breaks both links at once.
		Game.Run("drag Lobby/Chair/Dad");
		Assert.Null(chair.characterCaptured);
		Assert.Null(dad.characterCaptor);
		Game.Run("over Lobby/Background", "drop");
		Put("Lobby/Teen", "Lobby/Chair");
		Assert.NotNull(Engine.Find("Lobby/Chair/Teen"));
	}

	[Fact]
	public void ACaptorWithoutFoodAndDrinksRefusesThem()
	{
		Play();
		Game.MoveTo("Restaurant");
		// The lobby chair refuses drinks and food: the cup stays at 100, the mouth never opens,
		// and the apple stays free.
		Carry("Restaurant/Apple", "Lobby");
		Put("Lobby/Dad", "Lobby/Chair");
		var cup = C<DrinkableProperty>("Lobby/Cup");
		Game.Run("drag Lobby/Cup", "over Lobby/Chair/Dad/Face", "wait 1");
		Assert.Equal(100f, cup.drinkAmount);
		Assert.NotEqual("OpeningMouth", Anim("Lobby/Chair/Dad"));
		Game.Run("drop", "drag Lobby/Interactables/Apple", "over Lobby/Chair/Dad/Face");
		Assert.NotEqual("OpeningMouth", Anim("Lobby/Chair/Dad"));
		Game.Run("drop", "wait 1");
		Assert.True(On("Lobby/Interactables/Apple"));
	}

	[Fact]
	public void OnlyAFreeCaptorHearsACharacterHoveringOverIt()
	{
		Play();
		Game.MoveTo("Lab");
		// While the healer is free, a hovering character opens its door and leaving closes it.
		string output = Game.Run("drag Lab/Patient", "over Lab/Healer", "wait 1", "over Lab/Background", "wait 1");
		Assert.Contains("[sound] healerDoorOpen", output);
		Assert.Contains("[sound] healerDoorClose", output);
		Near(Vector3.zero, Rot("Lab/Healer/DoorL"));
		// Treated and open again, the healer still holds the patient.
		Game.Run("over Lab/Healer", "drop", "wait 5.5");
		output = Game.Run("drag Lab/Nurse", "over Lab/Healer", "wait 0.5", "over Lab/Background", "drop", "wait 1");
		// The occupied healer ignores the nurse: no door sound, and the door stays open at 90°.
		Assert.DoesNotContain("healerDoor", output);
		Near(new Vector3(0, 90, 0), Rot("Lab/Healer/DoorL"));
	}

	// ---------- elevator ----------

	[Fact]
	public void TheRiderOfAStoredStretcherTravelsAndOfATakenOutWheelchairStays()
	{
		Play();
		Game.MoveTo("Ambulance");
		Carry("Ambulance/Wheelchair", "Elevator0");
		Game.MoveTo("Ambulance");
		Carry("Ambulance/Stretcher", "Elevator0");
		Put("Lobby/Dad", "Elevator0/Interactables/Wheelchair/Seat");
		Put("Lobby/Teen", "Elevator0/Interactables/Stretcher/Bed");
		Put("Elevator0/Interactables/Wheelchair", "Elevator0/Shaft/Cabin/WheelchairL");
		Put("Elevator0/Interactables/Stretcher", "Elevator0/Shaft/Cabin/StretcherSlot");
		// The wheelchair is taken out of the cabin before the ride, so Dad stays; Teen rides in
		// the stored stretcher.
		Put("Elevator0/Shaft/Cabin/WheelchairL/Wheelchair", "Elevator0/Background");
		var elevator1 = C<LocationNavigationController>("Elevator1");
		Game.Run("tap Elevator0/Panel/Floor1", "wait 4");
		Assert.Same(elevator1, C<CharacterProperty>("Elevator1/Shaft/Cabin/StretcherSlot/Stretcher/Bed/Teen").characterLocation);
		Assert.Same(C<LocationNavigationController>("Lobby"), C<CharacterProperty>("Elevator0/Interactables/Wheelchair/Seat/Dad").characterLocation);
	}

	[Fact]
	public void TheButtonOfTheFloorShownDoesNothing()
	{
		Play();
		Game.Run("tap Lobby/ToElevator", "wait 2");
		Game.Run("tap Elevator0/Panel/Floor0", "wait 1");
		// The door stays open at -1.77 and the location does not change.
		Assert.Equal(-1.77f, Local("Elevator0/Shaft/DoorL").x, 2);
		Assert.Same(C<LocationNavigationController>("Elevator0"), SceneNavigationController.I.actualLocation);
	}

	// ---------- locks ----------

	[Fact]
	public void TwoLocksNeedTwoUnlocks()
	{
		Play();
		Game.MoveTo("Elevator0");
		Put("Lobby/Dad", "Elevator0/Shaft/Cabin/SpotL");
		Put("Lobby/Teen", "Elevator0/Shaft/Cabin/SpotR");
		// Each rider adds a lock, so the slot turns back on only after both have left.
		Assert.Equal(2, C<LogicLockerCollider>("Elevator0/Shaft/Cabin/StretcherSlot").numLocks);
		Put("Elevator0/Shaft/Cabin/SpotL/Dad", "Elevator0/Background");
		Assert.False(Solid("Elevator0/Shaft/Cabin/StretcherSlot"));
		Put("Elevator0/Shaft/Cabin/SpotR/Teen", "Elevator0/Background");
		Assert.True(Solid("Elevator0/Shaft/Cabin/StretcherSlot"));
	}

	// ---------- pools ----------

	[Fact]
	public void AnEmptyPoolGivesNothingAndADisposedItemGoesBackToIt()
	{
		Play();
		// Each take is three commands: drag from the Gifts pool, move, drop.
		const string take = "drag Lobby/Gifts|over Lobby/Background|drop";
		Game.Run((take + "|" + take + "|" + take).Split('|'));
		// Three takes leave only two items, so the third drag from the empty pool gives nothing.
		Assert.Equal(2, F("Lobby/Interactables").transform.childCount);
		Assert.False(C<Interactable>("Lobby/Interactables/Balloon").interactableRigidbody.useGravity);
		// Two forms empty the Forms pool, and the pile view hides.
		Game.Run("drag Lobby/Forms", "over Lobby/Background", "drop", "drag Lobby/Forms", "over Lobby/Background", "drop");
		Assert.False(On("Lobby/FormsPile"));
		var form = C<Interactable>("Lobby/Interactables/Form1");
		Put("Lobby/Interactables/Form1", "Lobby/TrashBin", 0.5f);
		// A disposed form goes back under its pool and the pile shows again. The form stays busy,
		// kinematic, with a trigger collider and inactive.
		Assert.Same(F("Lobby/Forms").transform, form.transform.parent);
		Assert.True(On("Lobby/FormsPile") && form.isBusy && form.interactableRigidbody.isKinematic && form.surfaceCollider.isTrigger);
		Assert.False(form.gameObject.activeSelf);
	}

	// ---------- refusals ----------

	[Fact]
	public void ACupOverSixtyOrOfAnotherDrinkRefusesTheJug()
	{
		Play();
		var cup = C<DrinkableProperty>("Lobby/Cup");
		Game.Run("drag Lobby/Cup", "over Lobby/Dad/Face", "wait 1.5", "drop");
		// 1.5 s at a face leaves the cup between 61 and 65. Above 60 it refuses the water jug, so
		// the amount does not change.
		Assert.InRange(cup.drinkAmount, 61f, 65f);
		Game.Run("drag Lobby/WaterJug", "over Lobby/Interactables/Cup", "wait 1", "drop");
		Assert.InRange(cup.drinkAmount, 61f, 65f);
		Game.Run("drag Lobby/Interactables/WaterJug", "over Lobby/Mug", "wait 1", "drop");
		Game.Run("drag Lobby/JuiceJug", "over Lobby/Mug", "wait 1");
		// The mug already holds water, so the juice jug does not tilt and the water stays.
		Near(Vector3.zero, Rot("Lobby/JuiceJug/View"));
		Assert.True(On("Lobby/Mug/View/Water"));
		// After 0.2 s more drinking, the juice jug fills the cup to 100 and the juice replaces the
		// water.
		Game.Run("drop", "drag Lobby/Interactables/Cup", "over Lobby/Dad/Face", "wait 0.2", "drop");
		Game.Run("drag Lobby/Interactables/JuiceJug", "over Lobby/Interactables/Cup", "wait 1", "drop");
		Assert.Equal(100f, cup.drinkAmount);
		Assert.True(On("Lobby/Interactables/Cup/View/Juice") && !On("Lobby/Interactables/Cup/View/Water"));
	}

	[Fact]
	public void ATrayWithFoodIsRefused()
	{
		Play();
		Game.MoveTo("Restaurant");
		Game.Run("drag Restaurant/Trays", "over Restaurant/Background", "drop");
		Put("Restaurant/Apple", "Restaurant/Interactables/Tray1/Slot1");
		// An apple on the tray makes it not empty, so the return refuses the tray and the apple
		// stays on it.
		Assert.False(C<RestaurantTray>("Restaurant/Interactables/Tray1").GetIfIsEmpty());
		Put("Restaurant/Interactables/Tray1", "Restaurant/TrayReturn", 0.5f);
		Assert.True(On("Restaurant/Interactables/Tray1"));
		Assert.NotNull(Engine.Find("Restaurant/Interactables/Tray1/Slot1/Apple"));
	}

	[Fact]
	public void BabiesTakeOnlyBabyOutfitsAndAPregnantOutfitStays()
	{
		Play();
		Game.MoveTo("KidsRoom");
		Carry("KidsRoom/Pajamas", "Maternity");
		// Pajamas suit neither the baby nor the mother-to-be, whose pregnant dress stays on.
		Put("Maternity/Interactables/Pajamas", "Maternity/Baby/Touch");
		Put("Maternity/Interactables/Pajamas", "Maternity/MotherToBe/Touch");
		Assert.True(On("Maternity/Interactables/Pajamas"));
		Assert.NotNull(Engine.Find("Maternity/MotherToBe/View/Bones/BodyUp/PregnantDressTop"));
		Carry("Maternity/BabySuit", "KidsRoom");
		// The baby suit is refused by the kid too.
		Put("KidsRoom/Interactables/BabySuit", "KidsRoom/Kid/Touch");
		Assert.True(On("KidsRoom/Interactables/BabySuit"));
		Assert.NotNull(Engine.Find("KidsRoom/Kid/View/Bones/BodyUp/KidClothesTop"));
	}

	[Fact]
	public void ACaptorWithoutOutfitChangesRefusesOutfitsAndABabyTakesABabyOutfit()
	{
		Play();
		Game.MoveTo("Maternity");
		Put("Maternity/Baby", "Maternity/Ultrasound");
		// The ultrasound captor allows no outfit change, so the suit is refused while the baby
		// lies there.
		Put("Maternity/BabySuit", "Maternity/Ultrasound/Baby/Touch");
		Assert.True(On("Maternity/Interactables/BabySuit"));
		Put("Maternity/Ultrasound/Baby", "Maternity/Background");
		Put("Maternity/Interactables/BabySuit", "Maternity/Baby/Touch");
		Assert.False(On("Maternity/Interactables/BabySuit"));
		Assert.NotNull(Engine.Find("Maternity/Baby/View/Bones/BodyUp/BabySuitTop"));
		// Unlike the kid's outfit, the baby suit leaves the torso shown.
		Assert.True(On("Maternity/Baby/View/Torso"));
	}

	[Fact]
	public void BabiesRefuseTheBrushAndGrownUpFood()
	{
		Play();
		Game.MoveTo("KidsRoom");
		Carry("KidsRoom/Brush", "Maternity");
		// After 1.5 s under the brush, the baby still has its first haircut.
		Game.Run("drag Maternity/Interactables/Brush", "over Maternity/Baby/Head", "wait 1.5", "drop");
		Assert.True(On("Maternity/Baby/View/Hair/Haircut1"));
		Game.Run("drag Maternity/Puree", "over Maternity/MotherToBe/Face");
		// Puree does not start any animation state on the mother-to-be.
		Assert.Null(Anim("Maternity/MotherToBe"));
		Game.Run("drop", "wait 1");
		Assert.True(On("Maternity/Interactables/Puree"));
	}

	// ---------- clips ----------

	[Fact]
	public void CaptureClipsStaySilentBeforePlaying()
	{
		Game.ToTitle("--full-version");
		var chair = C<CharacterCaptor>("Lobby/Chair");
		var dad = C<Interactable>("Lobby/Dad");
		// Captured before play starts, no chair clip is printed, yet the captor link is made.
		string output = Game.Call(() => chair.CaptureCharacter(dad, true));
		Assert.DoesNotContain("ChairSit", output);
		Assert.Same(chair, dad.character.characterCaptor);
		Game.Run("tap UI/Title/Play");
		Assert.True(Game.WaitUntil(() => Game.State == GameState.Playing));
		Assert.Contains("[sound] ChairStand", Put("Lobby/Chair/Dad", "Lobby/Background"));
	}

	[Fact]
	public void TheDragClipPlaysAtMostEveryThreeSeconds()
	{
		Play();
		Game.MoveTo("Maternity");
		// The giggle plays on entering Touch. Within 3 s, hovering elsewhere and back stays
		// silent; at 3.1 s it plays again.
		string output = Game.Run("drag Maternity/Rattle", "over Maternity/Baby/Touch", "wait 1", "over Maternity/Background", "over Maternity/Baby/Head", "wait 2.1", "over Maternity/Baby/Touch");
		Assert.Equal(2, Count(output, "[sound] BabyGiggle"));
		// The mother-to-be does not giggle at the rattle.
		output = Game.Run("over Maternity/MotherToBe/Touch", "drop");
		Assert.DoesNotContain("BabyGiggle", output);
	}

	// ---------- receivers ----------

	[Fact]
	public void TheBowlDoesNotRestartAPourStillShowing()
	{
		Play();
		Game.MoveTo("Hallway");
		// A second hover over the bowl during a pour does not restart it: the box stays upright
		// with no particles. After 3.5 s more, a hover starts a new pour.
		Game.Run("drag Hallway/Kibbles", "over Hallway/Bowl", "wait 1.2", "over Hallway/Bowl", "wait 0.2");
		Near(Vector3.zero, Rot("Hallway/Kibbles/View"));
		Assert.False(On("Hallway/Kibbles/View/KibbleParticles"));
		Game.Run("wait 3.5", "over Hallway/Bowl", "wait 0.2");
		Assert.True(On("Hallway/Kibbles/View/KibbleParticles"));
		Game.Run("drop");
	}

	[Fact]
	public void AFlaskPoursOnceInARowUntilAnotherHasPoured()
	{
		Play();
		Game.MoveTo("Lab");
		Game.Run("drag Lab/Flask1", "over Lab/Stand/Beaker", "over Lab/Background", "drop", "wait 2");
		// Flask1 poured last, so pouring it again right away gives no refill.
		string output = Game.Run("drag Lab/Interactables/Flask1", "over Lab/Stand/Beaker", "drop", "wait 2");
		Assert.DoesNotContain("liquidRefill", output);
		Game.Run("drag Lab/Flask3", "over Lab/Stand/Beaker", "drop", "wait 2");
		Assert.True(On("Lab/Stand/Beaker/View/Contents/Blue") && !On("Lab/Stand/Beaker/View/Contents/Green"));
		// Once Flask3 has poured, Flask1 may pour again and turns the contents green.
		output = Game.Run("drag Lab/Interactables/Flask1", "over Lab/Stand/Beaker", "drop");
		Assert.Contains("[sound] liquidRefill", output);
		Assert.True(On("Lab/Stand/Beaker/View/Contents/Green"));
	}

	[Fact]
	public void UltrasoundScansNormalOrNothingAndTheDropTurnsTheScreenOff()
	{
		Play();
		Game.MoveTo("Maternity");
		Game.Run("drag Maternity/Transducer", "over Maternity/Ultrasound");
		// With no captured character, the monitor shows NoCharacter.
		Assert.True(On("Maternity/Monitor/NoCharacter") && !On("Maternity/Monitor/Normal"));
		Game.Run("over Maternity/Background", "drop");
		Put("Maternity/Baby", "Maternity/Ultrasound");
		Game.Run("drag Maternity/Interactables/Transducer", "over Maternity/Ultrasound");
		Assert.True(On("Maternity/Monitor/Normal") && !On("Maternity/Monitor/Pregnant"));
		Game.Run("over Maternity/Background");
		// Moving the transducer away falls back to NoCharacter; a drop on the scanner turns the
		// screen off.
		Assert.True(On("Maternity/Monitor/NoCharacter") && !On("Maternity/Monitor/Normal"));
		Game.Run("over Maternity/Ultrasound", "wait 0.5", "drop", "wait 1");
		Assert.False(On("Maternity/Monitor/NoCharacter") || On("Maternity/Monitor/Normal"));
		Game.Run("drag Maternity/Interactables/Transducer", "over Maternity/Ultrasound");
		Assert.True(On("Maternity/Monitor/Normal"));
	}

	// ---------- timed sequences ----------

	[Fact]
	public void ASequenceThatEndsWhileThePlayerIsAwayStillTurnsItsCollidersBackOn()
	{
		Play();
		Game.MoveTo("Restaurant");
		Put("Restaurant/Apple", "Restaurant/Oven/Plate");
		Game.MoveTo("Lab");
		Put("Lab/Tube1", "Lab/Centrifuge/Slots/Slot", 0.2f);
		Game.MoveTo("Ambulance");
		Game.Run("tap Ambulance/Road/Ambulance");
		Game.MoveTo("Lobby");
		// 16 s covers the oven, the centrifuge and the ambulance round trip, about 15 s. Each must
		// turn its colliders back on even with the player in Lobby.
		Game.Run("wait 16");
		Assert.True(Solid("Restaurant/Oven/Plate") && Solid("Restaurant/Oven/Plate/Apple"));
		Assert.True(Solid("Lab/Centrifuge/Slots/Slot") && Solid("Lab/Centrifuge/Slots/Slot/Tube1"));
		Assert.True(Solid("Ambulance/Road/Ambulance/Seat") && Solid("Ambulance/Road/Ambulance/Seat/Patient"));
	}
}
