/*
 * Scripts one playthrough from the pause menu into screen capture and back, checking the sub-state
 * at each end, the picture files written under the run's data folder, and the Twitter achievement
 * after both uploads.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class ScreenCaptureTests
{
	[Fact]
	public void APictureIsTakenAndSavedToTheGalleryWhileUploadsFindNobodyLoggedIn()
	{
		using (var run = new GameRun())
		{
			run.StartLevel(0, 0);
			run.Do("click PauseMainGame", "wait 1", "click OpenScreenCapture", "wait 1");
			Assert.IsType<TutorialMenuSS>(Managers.Game.SubState);
			run.Do("click ForwardButtonPressed", "wait 1", "click TakePicture", "wait 6");
			// Exactly one PNG must sit at the data folder's top level; GetFiles without a search
			// option does not look in Gallery.
			Assert.Single(Directory.GetFiles(run.DataDir, "*.png"));
			run.Do("click SaveToDevice", "click Ok_Button", "wait 1");
			Assert.Single(Directory.GetFiles(Path.Combine(run.DataDir, "Gallery"), "*.png"));
			run.Do("click UploadToTwitter", "wait 1", "click UploadToFacebook", "wait 1");
			Assert.False(AchievementManager.Instance.GetAchievement((int)AchievementIDs.Twitter_Screenshot).Earned);
			run.Do("click BackButtonPressed", "click BackButtonPressed", "wait 1");
			Assert.IsType<PauseSS>(Managers.Game.SubState);
		}
	}
}
