/*
 * Checks the menu scene, which the constructor builds fresh for each test. Each test presses one
 * button with a down command, then checks the sound log, the requested scene, an opened panel or a
 * written file.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	public MenuTests() { Scene("menu"); }

	[Fact]
	public void Play_loads_scene_one_with_the_button_sound()
	{
		Do("down PlayButton");
		Assert.True(Saw("sound ButtonSound play"));
		Assert.Equal(1, Application.requestedLevel);
	}

	[Fact]
	public void Like_page_opens_the_blank_address()
	{
		Do("down FBLikeButton");
		Assert.Equal("", Application.openedURL);
	}

	[Fact]
	public void Restart_shows_the_rate_panel()
	{
		Do("down RestartButton");
		Assert.True(On("RatePanel"));
	}

	[Fact]
	public void Share_writes_a_screen_sized_png_named_by_local_time()
	{
		Do("down ShareButton");
		// The screenshot path is read from the log line that names the .png file.
		string path = Regex.Match(log.ToString(), @"log (\S+\.png)").Groups[1].Value;
		Assert.Equal(Application.persistentDataPath, Path.GetDirectoryName(path));
		Assert.Matches(@"^\d{4}-\d\d-\d\d-\d{6}\.png$", Path.GetFileName(path));
		byte[] png = File.ReadAllBytes(path);
		// The first bytes must be the standard PNG signature.
		Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png.Take(4));
		// The width and height are big-endian values in the IHDR chunk at bytes 16–19 and 20–23.
		// Reading only the low two bytes is enough for 1280 × 720.
		Assert.Equal(1280, png[18] << 8 | png[19]);
		Assert.Equal(720, png[22] << 8 | png[23]);
	}
}
