using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void SplashStepsTheLoadingTextAndLoadsHomeAfterTwoSeconds()
	{
		Load(0);
		var text = Find<Text>("LoadingText");
		Engine.Run(0.2f);
		Assert.Equal("Loading. .", text.text);
		Engine.Run(0.2f);
		Assert.Equal("Loading. . .", text.text);
		Engine.Run(0.2f);
		Assert.Equal("Loading.", text.text);
		Engine.Run(1.3f);
		Assert.Equal("PreHome", Application.loadedLevelName);
		Engine.Run(0.2f);
		Assert.Equal("Home", Application.loadedLevelName);
	}
}
