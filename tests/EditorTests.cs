using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class EditorTests
{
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
	public void AnItemDroppedSelectedChangedAndSavedLoadsBackTheSame()
	{
		using (var run = new GameRun())
		{
			OpenEditor(run);
			run.Do("drag Item_GravityCube 0 -300", "wait 1");
			var cube = Object.FindObjectsOfType<LEGravityCube>().Single();
			run.Do("tap " + cube.name);
			Assert.Same(cube, LevelEditorController.selectedObject);
			Assert.True(GameObject.Find("GravityPanel").activeSelf);
			run.Do("click SetGravityUp", "key LeftArrow");
			Assert.Equal(LEGravity.RED_UP, cube.gravity);
			Vector3 position = cube.transform.position;

			string file = LevelFile("EditorTest");
			try
			{
				run.Do("type SaveLoadInput EditorTest", "click SaveLevel", "wait 1");
				Assert.True(File.Exists(file), string.Join("\n", run.Log.Skip(run.Log.Count - 20)));
				run.Do("click DeleteLevel", "wait 1");
				Assert.Empty(Object.FindObjectsOfType<LEGravityCube>());
				run.Do("click OpenFile", "wait 1", "click EditorTest", "click Load", "wait 1");
				var loaded = Object.FindObjectsOfType<LEGravityCube>().Single();
				Assert.Equal(LEGravity.RED_UP, loaded.gravity);
				Assert.Equal(position, loaded.transform.position);
			}
			finally { File.Delete(file); }
		}
	}

	[Fact]
	public void ATestPlayReturnsToTheEditorWithTheLevel()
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
				run.Do("click LoadLevelEditor", "wait 3");
				Assert.Equal("LevelEditor", Application.loadedLevelName);
				Assert.IsType<LevelEditorSS>(Managers.Game.SubState);
				Assert.Single(Object.FindObjectsOfType<LEGravityCube>());
			}
			finally { File.Delete(file); }
		}
	}

	[Fact]
	public void ACannonsPropertiesAreWrittenAndReadBack()
	{
		using (var run = new GameRun())
		{
			OpenEditor(run);
			string file = LevelFile("EditorProps");
			try
			{
				run.Do("drag Item_Cannon 0 -300", "wait 1");
				var cannon = Object.FindObjectsOfType<LECannon>().Single();
				run.Do("tap " + cannon.name, "wait 1");
				Assert.Equal("Power", GameObject.Find("NumberPanel(Clone)").GetComponent<LEDPropPanel>().labelName.text);
				run.Do("click NumberPanel(Clone)", "key Equals", "key Equals");
				Assert.Equal("Power:25,AutoFire:False,", Object.FindObjectOfType<_GameSaveLoad>().GeneratePropertiesString(cannon.gameObject));
				run.Do("type SaveLoadInput EditorProps", "click SaveLevel", "click DeleteLevel", "wait 1", "click OpenFile", "wait 1");
				run.Do("click EditorProps", "click Load", "wait 1");
				var loaded = Object.FindObjectsOfType<CannonController>().Single();
				Assert.Equal(25, loaded.shootSpeed);
				Assert.False(loaded.autoFire);
			}
			finally { File.Delete(file); }
		}
	}

	[Fact]
	public void ItemsOfEveryTypeRoundTripThroughSaveAndLoad()
	{
		using (var run = new GameRun())
		{
			OpenEditor(run);
			string[] items = { "GravityCube", "TNT", "Platform", "Star", "Cannon", "Money", "Trigger", "Wall" };
			for (int i = 0; i < items.Length; i++)
				run.Do("drag Item_" + items[i] + " " + (i * 40 - 160) + " -300", "wait 0.5");
			string[] placed = Types();
			Assert.Equal(items.Length, placed.Length);
			string file = LevelFile("EditorAll");
			try
			{
				run.Do("type SaveLoadInput EditorAll", "click SaveLevel", "click DeleteLevel", "wait 1");
				Assert.Empty(Types());
				run.Do("click OpenFile", "wait 1", "click EditorAll", "click Load", "wait 1");
				Assert.Equal(placed, Types());
			}
			finally { File.Delete(file); }
		}
	}

	static string[] Types()
	{
		return Object.FindObjectsOfType<LEObject>().Where(o => o.allowDelete).Select(o => o.LEType + " " + o.transform.position).OrderBy(t => t).ToArray();
	}
}
