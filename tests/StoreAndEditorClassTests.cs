using UnityEngine;
using Xunit;

public class StoreAndEditorClassTests
{
	[Fact]
	public void AMoverMovesItsTargetAndPauses()
	{
		using (var run = new GameRun())
		{
			run.Do("wait 3");
			var target = new GameObject("Platform7");
			var mover = new GameObject("Mover").AddComponent<LEObjectMover>();
			mover.transform.position = new Vector3(10, 0, 0);
			mover.moveObjectName = "Platform7";
			mover.time = 2f;
			run.Do("wait 0.5");
			Assert.True(mover.isMoving);
			float x = target.transform.position.x;
			Assert.InRange(x, 0.1f, 9.9f);
			mover.DisableMove();
			run.Do("wait 0.5");
			Assert.Equal(x, target.transform.position.x);
			mover.EnableMove();
			run.Do("wait 0.5");
			Assert.True(target.transform.position.x > x);
		}
	}

	[Fact]
	public void EquippingAnItemSavesItsSlot()
	{
		using (var run = new GameRun())
		{
			run.Do("wait 3");
			int firstRocket = InvDatabase.FindItemID(InvDatabase.GetDatabase(0).items[0]);
			int jetRocket = InvDatabase.FindItemID(InvDatabase.GetDatabase(0).items[1]);
			Assert.True(Managers.Persistence.IsRobotItemEquiped(firstRocket));
			var equip = new GameObject("Cell").AddComponent<EquipSelectedItem>();
			equip.itemID = jetRocket;
			equip.Equip();
			Assert.Equal(jetRocket, PlayerPrefs.GetInt("slot_Rocket"));
			Assert.True(Managers.Persistence.IsRobotItemEquiped(jetRocket));
			Assert.False(Managers.Persistence.IsRobotItemEquiped(firstRocket));
		}
	}
}
