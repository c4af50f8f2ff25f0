/*
 * Drives the level editor through host commands. Items are dragged from the palette, selected by
 * tap, edited through property panels and keys, and saved as XML. Each level is then reloaded or
 * test-played and compared with what was placed. OpenEditor starts every test, and each level file
 * named by LevelFile is deleted in a finally block. Types gives a sorted fingerprint of the placed
 * objects for before-and-after comparison.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class EditorTests
{
	/// <summary>
	/// Waits for the main menu, switches the game state to the editor, then waits for the
	/// LevelEditor scene to finish loading.
	/// </summary>
	static void OpenEditor(GameRun run)
	{
		run.Do("wait 3");
		Managers.Game.SetState(typeof(LevelEditorState));
		run.Do("wait 3");
		Assert.Equal("LevelEditor", Application.loadedLevelName);
	}

	/// <summary>Where the editor saves a level of that name in its default folder.</summary>
	static string LevelFile(string name)
	{
		return Path.Combine(Application.streamingAssetsPath, "LevelEditorData", "World1", name + ".xml");
	}

	[Fact]
	public void ItemsDroppedSelectedChangedAndSavedLoadBackTheSame()
	{
		using (var run = new GameRun())
		{
			OpenEditor(run);
			// The three items go to different screen offsets and are of different types, so each
			// can be picked out with Single.
			run.Do("drag Item_GravityCube 0 -300", "drag Item_Cannon 100 -300", "drag Item_Turret -100 -300", "wait 1");
			var cube = Object.FindObjectsOfType<LEGravityCube>().Single();
			run.Do("tap " + cube.name);
			Assert.Same(cube, LevelEditorController.selectedObject);
			Assert.True(GameObject.Find("GravityPanel").activeSelf);
			// The up-gravity button followed by LeftArrow must leave the cube at RED_UP. The
			// cube's position is kept so it can be compared after the reload.
			run.Do("click SetGravityUp", "key LeftArrow");
			Assert.Equal(LEGravity.RED_UP, cube.gravity);
			Vector3 position = cube.transform.position;

			var cannon = Object.FindObjectsOfType<LECannon>().Single();
			run.Do("tap " + cannon.name, "wait 1");
			Assert.Equal("Power", GameObject.Find("NumberPanel(Clone)").GetComponent<LEDPropPanel>().labelName.text);
			// The two Equals presses take the selected Power panel to the 25 that the generated
			// properties string then shows.
			run.Do("click NumberPanel(Clone)", "key Equals", "key Equals");
			Assert.Equal("Rotations:,Power:25,AutoFire:False,", Object.FindObjectOfType<_GameSaveLoad>().GeneratePropertiesString(cannon.gameObject));
			// Adds a rotation, turns it with RightArrow and adds another; the saved file records
			// these as 0_345_ in Atr2.
			run.Do("click AddRotation", "key RightArrow", "click AddRotation");

			string file = LevelFile("EditorTest");
			try
			{
				run.Do("type SaveLoadInput EditorTest", "click SaveLevel", "wait 1");
				Assert.True(File.Exists(file), string.Join("\n", run.Log.Skip(run.Log.Count - 20)));
				Assert.Contains("<Atr2>0_345_</Atr2>", File.ReadAllText(file));
				// DeleteLevel clears the placed items, so the cube found after Load can only have
				// come from the file.
				run.Do("click DeleteLevel", "wait 1");
				Assert.Empty(Object.FindObjectsOfType<LEGravityCube>());
				run.Do("click OpenFile", "wait 1", "click EditorTest", "click Load", "wait 1");
				var loaded = Object.FindObjectsOfType<LEGravityCube>().Single();
				Assert.Equal(LEGravity.RED_UP, loaded.gravity);
				Assert.Equal(position, loaded.transform.position);
				Assert.Equal(25, Object.FindObjectsOfType<CannonController>().Single().shootSpeed);
				// The IDs are sorted before comparing, so the order in which objects are found
				// does not matter.
				Assert.Equal(new[] { 0, 1 }, Object.FindObjectsOfType<LETurret>().Select(t => t.turretID).OrderBy(id => id));
			}
			finally { File.Delete(file); }
		}
	}

	[Fact]
	public void AOneTurretTestPlayReturnsAndTheLevelReopensAfterARestart()
	{
		using (var run = new GameRun())
		{
			OpenEditor(run);
			string file = LevelFile("EditorPlay");
			try
			{
				run.Do("drag Item_Star 0 -300", "drag Item_GravityCube 0 -100", "type SaveLoadInput EditorPlay", "click SaveAndLoadLevel", "wait 3");
				Assert.Equal("TestLevel", Application.loadedLevelName);
				Assert.IsType<LevelEditorTestSS>(Managers.Game.SubState);
				Assert.Single(Object.FindObjectsOfType<Star>());
				run.Do("drag Turret 100 50", "wait 1", "click LoadLevelEditor", "wait 7");
				Assert.IsType<LevelEditorSS>(Managers.Game.SubState);
				Assert.Equal("EditorPlay", GameObject.Find("SaveLoadInput").GetComponent<UIInput>().label.text);

				// After a restart on the same data, the editor reopens this level by itself: one
				// cube and the same name in the input.
				run.Restart();
				OpenEditor(run);
				Assert.Single(Object.FindObjectsOfType<LEGravityCube>());
				Assert.Equal("EditorPlay", GameObject.Find("SaveLoadInput").GetComponent<UIInput>().label.text);
			}
			finally { File.Delete(file); }
		}
	}

	[Fact]
	public void ALevelOfEveryTypeAndTwoTurretsTestPlaysAndComesBackTheSame()
	{
		using (var run = new GameRun())
		{
			OpenEditor(run);
			// One of each palette item, 30 units apart and alternating between two rows: item 0
			// lands at (-280, -300), item 1 at (-250, -200) and item 18 at (260, -300).
			string[] items = { "GravityCube", "TNT", "Platform", "Star", "Cannon", "Money", "Trigger", "Wall", "Turret", "GravityZone",
				"BouncePad", "Portal", "Missile", "DestroyCube", "BreakableWall", "Magnet", "Asteroid", "Dispencer", "SectionContainer" };
			for (int i = 0; i < items.Length; i++)
				run.Do("drag Item_" + items[i] + " " + (i * 30 - 280) + " " + (i % 2 == 0 ? -300 : -200));
			// allowDelete and the StarYellow_ prefix pick the dragged star out of any other star
			// goals in the scene.
			var star = Object.FindObjectsOfType<LEStarGoal>().Single(s => s.allowDelete && s.name.StartsWith("StarYellow_"));
			run.Do("tap " + star.name, "click StarState", "click robot", "click AddMovement", "wait 1");
			Assert.Equal(StarState.ACTIVE_ROBOT, star.starState);
			var zone = Object.FindObjectsOfType<LEGravityZone>().Single();
			run.Do("tap " + zone.name, "drag GravityZoneSlider 100 0", "click SetGravityZoneUp", "wait 1");
			Assert.Equal(LEGravity.RED_UP, Object.FindObjectsOfType<LEGravityZone>().Single().gravity);
			var wall = Object.FindObjectsOfType<LEWall>().Single(w => w.allowDelete);
			run.Do("tap " + wall.name, "key RightArrow");
			// Fingerprint of every placed object, taken before the test play and compared again on
			// return to the editor.
			string[] placed = Types();

			string file = LevelFile("EditorAll");
			try
			{
				run.Do("type SaveLoadInput EditorAll", "click SaveAndLoadLevel", "wait 3");
				Assert.IsType<LevelEditorTestPuzzleSS>(Managers.Game.SubState);
				var mover = Object.FindObjectsOfType<LEObjectMover>().Single();
				Vector3 start = mover.moveObject.transform.position;
				run.Do("wait 1");
				// The level's single object mover must have shifted its object within one second
				// of play.
				Assert.NotEqual(start, mover.moveObject.transform.position);
				run.Do("wait 5", "click LoadLevelEditor", "wait 3");
				Assert.Equal(placed, Types());
				// The slider drag and the wall's RightArrow must survive the round trip as scales
				// of 0.5 and 0.25.
				Assert.Equal(0.5f, Object.FindObjectOfType<LEGravityZone>().GetComponent<GravityZoneEditor>().sliderScale);
				Assert.Equal(0.25f, Object.FindObjectsOfType<LEWall>().Single(w => w.allowDelete).GetComponent<DynamicCubeEditor>().sliderScaleX);
			}
			finally { File.Delete(file); }
		}
	}

	[Fact]
	public void InATestPlayACannonShootsOnceAPadBouncesAPortalTurnsTheRobotAndAPickedMissileFires()
	{
		using (var run = new GameRun())
		{
			OpenEditor(run);
			string file = LevelFile("EditorPieces");
			try
			{
				run.Do("drag Item_BouncePad 0 -300", "drag Item_Portal 100 -300", "drag Item_Missile -100 -300", "drag Item_Star -200 -300", "drag Item_Cannon 200 -300");
				// On the cannon, the bool panel flips AutoFire. The list panel gets a rotation
				// turned by RightArrow, which is read back as rotations 0 and 345.
				run.Do("tap " + Object.FindObjectOfType<LECannon>().name, "wait 1", "click BoolPanel(Clone)", "click ListPanel(Clone)", "key RightArrow", "click ListPanel(Clone)");
				run.Do("type SaveLoadInput EditorPieces", "click SaveAndLoadLevel", "wait 3");
				var cannon = Object.FindObjectOfType<CannonController>();
				Assert.Equal(new[] { 0f, 345f }, cannon.rotations);
				// The test level gives both the cannon and the ammo pickup a camera zoom of -20.5.
				Assert.Equal(-20.5f, cannon.cameraZoom);
				Assert.Equal(-20.5f, Object.FindObjectOfType<BulletAmmo>().cameraZoom);
				// Once the robot has been in the cannon, a velocity set to zero stays zero, so the
				// cannon does not fire it again.
				run.Do("contact Robot " + cannon.name, "wait 1");
				Managers.Robot.rigidbody.velocity = Vector3.zero;
				run.Do("wait 2");
				Assert.Equal(Vector3.zero, Managers.Robot.rigidbody.velocity);

				var pad = Object.FindObjectsOfType<BouncePad>().Single();
				run.Do("contact Robot " + pad.name, "wait 1", "contact Robot " + pad.name, "wait 1");
				Assert.Equal(Vector3.one, pad.bounceModel.transform.localScale);

				var portal = Object.FindObjectsOfType<LEPortal>().First(p => p.portalExit);
				// The robot enters the portal moving down and left; on leaving the exit, its
				// velocity must lie within 1 degree of the robot's up direction.
				Managers.Robot.rigidbody.velocity = new Vector3(-1, -1, 0);
				run.Do("contact Robot " + portal.name, "leave Robot " + portal.portalExit.name);
				Assert.True(Vector3.Angle(Managers.Robot.rigidbody.velocity, Managers.Robot.transform.up) < 1);

				run.Do("contact Robot " + Object.FindObjectOfType<BulletAmmo>().name, "wait 0.5");
				// Picking up ammo starts the missile timer, whose circle is part-way round half a
				// second later.
				Assert.InRange(Managers.GUIM.missileTimer.GetComponent<MissileTimerProgress>().circle.endAngle, 1f, 359f);
				run.Do("drag Robot 50 50", "wait 1");
				Assert.NotEqual(Vector3.zero, Object.FindObjectOfType<Missile>().rigidbody.velocity);
				// Exactly one log line mentions missileMoving, so the drag fired a single missile.
				Assert.Single(run.Log, line => line.Contains("missileMoving"));
			}
			finally { File.Delete(file); }
		}
	}

	/// <summary>The placed objects' types, turret numbers and places, in order.</summary>
	static string[] Types()
	{
		// Only objects with allowDelete count, and non-turrets get 0 as their turret number. The
		// strings are sorted, so scene order does not affect the comparison.
		return Object.FindObjectsOfType<LEObject>().Where(o => o.allowDelete)
			.Select(o => o.LEType + " " + (o is LETurret ? ((LETurret)o).turretID : 0) + " " + o.transform.position).OrderBy(t => t).ToArray();
	}
}
