/*
 * Drives the Title scene. Keys are ignored for the first second. After that, Space starts a fade
 * to black and a music fade, and MAIN loads. Escape requests quit, and ChangeCursor sets the
 * cursor texture as the scene starts.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TitleTests
{
	[Fact]
	public void AKeyAfterASecondFadesToBlackFadesTheMusicAndLoadsMain()
	{
		Play.Start("Title", 1.2f);
		Image black = Play.Get<Image>("BlackPlane");
		AudioSource music = Play.Get<AudioSource>("TitleMusic");
		// At 1.2 s the key is accepted and the fade starts.
		Play.Hold("Space", 0.1f);
		Assert.True(FAdeOutTitleMusic.INSTANCE.m_IsFading);
		Engine.Run(0.2f);
		// 0.3 s later, the black alpha and music volume are partway through the fade.
		Assert.InRange(black.canvasRenderer.GetAlpha(), 0.3f, 0.99f);
		Assert.InRange(music.volume, 0.1f, 0.7f);
		Assert.True(Play.Until(() => Engine.SceneName == "MAIN", 0.5f));
	}

	[Fact]
	public void KeysInTheFirstSecondAreIgnored()
	{
		Play.Start("Title", 0.5f);
		Play.Hold("Space", 0.1f);
		Play.Hold("p0A", 0.1f);
		// The extra second shows that presses made before the first second are not acted on later.
		Engine.Run(1);
		Assert.False(FAdeOutTitleMusic.INSTANCE.m_IsFading);
		Assert.Equal("Title", Engine.SceneName);
	}

	[Fact]
	public void EscapeQuits()
	{
		Play.Start("Title", 0.2f);
		Assert.False(Engine.QuitRequested);
		Play.Hold("Escape", 0.1f);
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void ChangeCursorPutsItsTextureOnTheCursor()
	{
		// No time is run, so the cursor must already be set at start.
		Play.Start("Title");
		Assert.NotNull(Cursor.texture);
		Assert.Same(Play.Get<ChangeCursor>("TitleScreen").m_Cursor, Cursor.texture);
	}
}
