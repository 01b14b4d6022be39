/*
 * Drives the game's start-up scripts from scenes built in code. A first launch, or one eight days
 * after the last, plays the movie; a gap of two days loads the site level with a turning icon. The
 * saved frame rate picks the level number, and a missing expansion file holds loading back. The
 * title art follows the system language, and ResetStatic restores shared flags. Statics that
 * outlive a test are set back in the constructor and in Dispose, and each test that needs files
 * gets its own temporary folder, deleted afterwards.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests : SceneTest {
	string folder;

	/// <summary>
	/// These statics persist between test instances, so each test starts at level 0 with no
	/// expansion folder.
	/// </summary>
	public StartTests () {
		LoadingScenes.lateUpdateKey = false;
		LoadingScenes.LevelNum = 0;
		GooglePlayDownloader.expansionFolder = null;
	}

	/// <summary>
	/// When loaded, the site level creates an object named "site", and the tests find it by name to
	/// tell whether loading happened.
	/// </summary>
	static void AddSite () { Host.AddLevel("Scene1022", () => new GameObject("site")); }

	public override void Dispose () {
		GooglePlayDownloader.expansionFolder = null;
		// Cleanup comes before base.Dispose, whose assertion on logged errors can throw and would
		// otherwise leave the folder behind; the recursive delete also takes the "fresh"
		// subfolder.
		if (folder != null) {
			Directory.Delete(folder, true);
		}
		base.Dispose();
	}

	string Folder () {
		// Only the latest folder is kept for deletion; the "N" GUID gives each call a unique name.
		folder = Path.Combine(Path.GetTempPath(), "expansion-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(folder);
		return folder;
	}

	/// <summary>The start object: SaveTime with its movie, and LoadingScenes with its three icons.</summary>
	GameObject Start (out GameObject movie, out Renderer[] icons) {
		GameObject start = new GameObject("start");
		// Components are added while inactive, so their Awake runs at SetActive(true), after
		// MovObj is set and the icon children exist.
		start.SetActive(false);
		GameObject m = movie = new GameObject("movie");
		// Starting hidden lets activeSelf show that SaveTime turned the movie on.
		movie.SetActive(false);
		icons = new Renderer[3];
		for (int i = 0; i < 3; i++) {
			icons[i] = Make("icon" + i, Vector3.zero, start.transform).AddComponent<Renderer>();
		}
		start.AddComponent<SaveTime>().MovObj = m;
		start.AddComponent<LoadingScenes>();
		start.SetActive(true);
		return start;
	}

	[Fact]
	public void AFirstStartOrOneAWeekLaterShowsTheMovieAndSavesTheDay () {
		AddSite();
		GameObject movie;
		Renderer[] icons;
		Start(out movie, out icons);
		Host.Frame();
		Assert.True(movie.activeSelf);
		DateTime saved = Convert.ToDateTime(PlayerPrefs.GetString("daynum"), CultureInfo.InvariantCulture);
		// Duration drops the sign: the saved day must lie within a minute of now either way.
		Assert.True((DateTime.Now - saved).Duration() < TimeSpan.FromMinutes(1));

		GooglePlayDownloader.expansionFolder = Folder();
		File.WriteAllText(Path.Combine(folder, "main.1.com.game.obb"), "obb");
		// Eight days back is over a week, so the movie plays again even though the expansion file
		// is present.
		PlayerPrefs.SetString("daynum", DateTime.Now.AddDays(-8).ToString(CultureInfo.InvariantCulture));
		Start(out movie, out icons);
		Host.Frame();
		Assert.True(movie.activeSelf);
		Host.Run(3.5f);
		Assert.Null(GameObject.Find("site"));
	}

	[Fact]
	public void WithinAWeekTheSiteLoadsHeldBackTwoSecondsWhileTheIconTurns () {
		AddSite();
		PlayerPrefs.SetString("daynum", DateTime.Now.AddDays(-2).ToString(CultureInfo.InvariantCulture));
		GameObject movie;
		Renderer[] icons;
		GameObject start = Start(out movie, out icons);
		Host.Frame();
		Assert.False(movie.activeSelf);
		Assert.Equal(2, LoadingScenes.LevelNum);
		// After 0.5 s icon 1 shows, and each further 0.125 s moves it on one, wrapping from 2 back
		// to 0.
		Host.Run(0.5f);
		Assert.True(!icons[0].enabled && icons[1].enabled);
		Host.Run(0.125f);
		Assert.True(!icons[1].enabled && icons[2].enabled);
		Host.Run(0.125f);
		Assert.True(!icons[2].enabled && icons[0].enabled);
		// At 0.5 + 0.125 + 0.125 + 2.1 = 2.85 s the site is not loaded yet; by 3.05 s it is, and
		// the start object has gone with the old scene.
		Host.Run(2.1f);
		Assert.Null(GameObject.Find("site"));
		Assert.True(start != null);
		Host.Run(0.2f);
		Assert.NotNull(GameObject.Find("site"));
		Assert.True(start == null);
	}

	[Fact]
	public void TheLevelToLoadFollowsTheSavedFrameRate () {
		// Read by column: 0 fps gives level 2, 20 gives level 1 only in overview, 30 gives 1, and
		// 14 gives 2 even in overview.
		int[] fps = { 0, 20, 20, 30, 14 };
		bool[] overview = { false, true, false, false, true };
		int[] level = { 2, 1, 2, 1, 2 };
		for (int i = 0; i < fps.Length; i++) {
			PlayerPrefs.SetInt("avefps", fps[i]);
			CameraOverView.cameraInOverview = overview[i];
			new GameObject("loading" + i).AddComponent<LoadingScenes>().SendMessage("NoMov");
			Assert.Equal(level[i], LoadingScenes.LevelNum);
		}
		// The base constructor does not reset this static flag, so it is put back here.
		CameraOverView.cameraInOverview = false;
	}

	[Fact]
	public void WithoutTheMainExpansionFileItWaitsForItThenLoadsTheSite () {
		AddSite();
		GooglePlayDownloader.expansionFolder = Folder();
		new GameObject("obb").AddComponent<SaveTime>();
		Host.Run(1.1f);
		// A main file that cannot be read gives the download's error, and nothing loads.
		File.CreateSymbolicLink(Path.Combine(folder, "main.1.com.game.obb"), Path.Combine(folder, "missing"));
		Host.Run(1f);
		Assert.Null(GameObject.Find("site"));

		// A new SaveTime on an empty fresh folder waits 1.1 s without loading, then loads the site
		// within 0.6 s of a version-2 main file appearing.
		GooglePlayDownloader.expansionFolder = Path.Combine(folder, "fresh");
		Directory.CreateDirectory(GooglePlayDownloader.expansionFolder);
		new GameObject("obb2").AddComponent<SaveTime>();
		Host.Run(1.1f);
		Assert.Null(GameObject.Find("site"));
		File.WriteAllText(Path.Combine(GooglePlayDownloader.expansionFolder, "main.2.com.game.obb"), "obb");
		Host.Run(0.6f);
		Assert.NotNull(GameObject.Find("site"));
	}

	[Fact]
	public void LoadingLoadsTheSecondLevelAndReLoadTheFirst () {
		Host.AddLevel("Title", () => new GameObject("title").AddComponent<Loading>());
		Host.AddLevel("Site", () => new GameObject("reload").AddComponent<ReLoad>());
		Application.LoadLevel(0);
		Host.Frame();
		Assert.NotNull(GameObject.Find("title"));
		// Two frames later Loading has moved on to the second level, so the title object is gone.
		Host.Frames(2);
		Assert.Null(GameObject.Find("title"));
		GameObject.Find("reload").SendMessage("ReLoading");
		Host.Frame();
		Assert.NotNull(GameObject.Find("title"));
	}

	[Fact]
	public void TheTitleArtFollowsTheSystemLanguage () {
		string[] names = { "wood_01", "word_JP", "word_THAI", "internationalword_German_word", "word_EN", "word_EN" };
		SystemLanguage[] languages = { SystemLanguage.Chinese, SystemLanguage.Japanese, SystemLanguage.Thai, SystemLanguage.German, SystemLanguage.Greek, SystemLanguage.Unknown };
		foreach (string name in names) {
			Host.AddResource(name, Host.Prefab(name));
		}
		Transform root = new GameObject("languageRoot").transform;
		for (int i = 0; i < languages.Length; i++) {
			Host.systemLanguage = languages[i];
			// Each instance adds one clone under root, so child i is language i's art with
			// Instantiate's "(Clone)" suffix; Greek and Unknown both get word_EN.
			Script<LanguageFbx>(new GameObject("title" + i), l => l.languageRoot = root);
			Assert.Equal(names[i] + "(Clone)", root.GetChild(i).name);
		}
	}

	[Fact]
	public void ResetStaticPutsTheSharedFlagsBack () {
		// Every flag is first moved off its start value, so each assertion shows that ResetStatic
		// put it back, with no frame run in between.
		CameraOverView.cameraState = 4;
		Brick.canTapWindButton = false;
		ChangeShader.colors = Color.black;
		CraneControl.beamOnTarget[3] = true;
		B_BrickWindBag.iStart = 0;
		TruckMove.isgoing = true;
		C_Dig_Animation.dropEnable = false;
		FlowController.cementSpeed = 1;
		new GameObject("reset").AddComponent<ResetStatic>();
		Assert.Equal(0, CameraOverView.cameraState);
		Assert.True(Brick.canTapWindButton && C_Dig_Animation.dropEnable);
		Assert.Equal(new Color(0.98f, 0.98f, 0.98f), ChangeShader.colors);
		Assert.False(CraneControl.beamOnTarget[3] || TruckMove.isgoing);
		Assert.Equal(0.74f, B_BrickWindBag.iStart);
		Assert.Equal(0.1f, FlowController.cementSpeed);
	}
}
