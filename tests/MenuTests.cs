using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void StartShowsTheCenterScreen()
	{
		Play.Start();
		Play.Do("wait 3");
		foreach (string name in new[] { "img_heaven_title", "btn_play", "btn_account", "btn_achievements", "btn_shop", "btn_social_facebook", "btn_social_twitter", "btn_son", "btn_melody" })
			Assert.True(Play.Drawn(name) != null, name);
		Assert.Equal(1, PlayerPrefs.GetInt("PREF_FIRST_TIME_LAUNCH"));
		Assert.Equal(8, zaltevik.ZaltevikWrapper.calls.FindAll(c => c.StartsWith("trackEvent DeviceInfo")).Count);
	}
}
