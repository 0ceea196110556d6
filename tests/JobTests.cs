/*
 * Drives the game through Host exactly as the console example does and asserts on the state its
 * scripts leave behind. xUnit builds a new instance for every test, so the constructor's reset
 * runs before each one and every test begins with level1 just after its first frame. Tests run one
 * at a time, as the assembly attribute asks, because the objects list, Time, Input and Rage.rage
 * are static and shared. The helpers find objects by name, so each expects its object to be
 * active, and read positions, shown labels, texts and the counts on the transcendent object.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A test for each thing the game does, then the rules those rest on; each starts from a fresh
// load of the example's levels and plays frames as the example does.
public class JobTests {
	public JobTests() {
		// Rage.rage is static and Host.Start does not set it, so it is zeroed here; otherwise one
		// test's rage would carry into the next.
		Rage.rage = 0;
		Host.Start();
	}

	static void Play(string line) => Host.Play(line);
	static GameObject Find(string name) => GameObject.Find(name);
	static GameObject Player => GameObject.FindWithTag("Player");
	static float X(string name) => Find(name).transform.position.x;
	static bool Shown(string name) => Find(name).GetComponent<Renderer>().enabled;
	static string Text(string name) => Find(name).GetComponent<TextMesh>().text;
	static transcendent Carrier => Find("transcendent").GetComponent<transcendent>();
	static int DogState => Find("Dog").GetComponent<Animator>().GetInteger("dogState");

	static string Model(Flower flower) {
		return string.Join(" ", new[] { flower.pretty, flower.rose, flower.thorn }.Where(m => m.activeSelf).Select(m => m.name));
	}

	[Fact]
	public void RideMovesRightHalvedOrDoubledAndJumps() {
		float x = X("Player");
		Play("30");
		// One frame is 1/60 s, so 30 frames at base speed move 5, that is 10/60 a frame; holding
		// left rides at half, 30 × 5/60 = 2.5, and right at double, 30 × 20/60 = 10.
		Assert.Equal(x + 5, X("Player"), 3);
		Play("30 left");
		Assert.Equal(x + 7.5f, X("Player"), 3);
		Play("30 right");
		Assert.Equal(x + 17.5f, X("Player"), 3);
		Play("jump");
		Assert.Equal(10, Player.rigidbody.velocity.y);
		AudioSource sound = Player.GetComponent<AudioSource>();
		Assert.True(sound.isPlaying);
		Assert.Equal("jump", sound.clip.name);
	}

	[Fact]
	public void NoSecondJumpAndNoSprintBeforeLanding() {
		Play("jump");
		// Without physics the jump velocity stays until changed, so it is zeroed by hand; the
		// player still counts as airborne, so the next jump and the sprint are refused until
		// "land".
		Player.rigidbody.velocity = new Vector3(0, 0, 0);
		float x = X("Player");
		Play("jump right");
		Assert.Equal(0, Player.rigidbody.velocity.y);
		Assert.Equal(x + 10 / 60f, X("Player"), 3);
		Play("land");
		Play("jump");
		Assert.Equal(10, Player.rigidbody.velocity.y);
	}

	[Fact]
	public void CameraScrollsAndCatchesUpWhileSpeedLocked() {
		camera view = Camera.main.GetComponent<camera>();
		Assert.Equal(X("Player"), X("Main Camera"));
		Assert.True(view.audio.isPlaying);
		Assert.Equal(0.4f, view.audio.volume);
		Assert.Equal("bikeLoop", view.audio.clip.name);
		float start = X("Main Camera");
		Play("30");
		Assert.Equal(start + 5, X("Main Camera"), 3);
		// Six units ahead of the camera the player trips the speed lock: the camera scrolls at
		// double, 20/60 a frame, while right gives the player only base speed, 10/60.
		Player.transform.position = new Vector3(X("Main Camera") + 6, 0, 0);
		float x = X("Player"), cam = X("Main Camera");
		Play("right");
		Assert.True(view.speedLocked);
		Assert.Equal(cam + 20 / 60f, X("Main Camera"), 3);
		Assert.Equal(x + 10 / 60f, X("Player"), 3);
	}

	[Fact]
	public void EscapePausesAndResumes() {
		Play("escape");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Shown("gui_pause") && Shown("gui_esc"));
		float x = X("Player"), cam = X("Main Camera");
		// Paused, deltaTime is 0 and FixedUpdate is skipped, so over 30 frames neither the player
		// nor the camera moves.
		Play("30");
		Assert.Equal(x, X("Player"));
		Assert.Equal(cam, X("Main Camera"));
		Play("escape");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Shown("gui_pause") || Shown("gui_esc"));
		Play("");
		Assert.True(X("Player") > x);
	}

	[Fact]
	public void FallingBehindEndsTheRunAndReturnGoesToTheMenu() {
		// A rage of 40 carries through "enter:End", which starts a new day at the end of that
		// frame, and the delivery in the new day counts one paper.
		Rage.rage = 40;
		Play("enter:End");
		Play("enter:trigger");
		Assert.Equal(40, Carrier.rage);
		// Twelve units behind the camera, the next frame ends the run, freezing time and swapping
		// the HUD labels for the game-over ones.
		Player.transform.position = new Vector3(X("Main Camera") - 12, 0, 0);
		Play("");
		Assert.Equal(0, Time.timeScale);
		Assert.False(Shown("gui_day") || Shown("gui_mail"));
		Assert.True(Shown("gui_GO") && Shown("gui_GOpap") && Shown("gui_GOday") && Shown("gui_main"));
		Assert.Equal("Papers Delivered: 1", Text("gui_GOpap"));
		Assert.Equal("Day Reached: 2", Text("gui_GOday"));
		Assert.Equal(0, Carrier.rage);
		Play("return");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("menu", Application.loadedLevelName);
		// Only the object kept through loads survives the return to the menu.
		Assert.Single(GameObject.all);
		Assert.Equal(1, Carrier.daycount);
		Application.LoadLevel("level1");
		// LoadLevel takes effect only at the end of a frame: the first frame builds level1 and the
		// second runs its Start, after which rage reads 0.
		Play("2");
		Assert.Equal(0, Rage.rage);
	}

	[Fact]
	public void LeavingTheViewEndsTheRun() {
		Play("hide:Player");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Shown("gui_GO"));
	}

	[Fact]
	public void RageRisesByTenToTheCapAndTheNextIncrementEndsTheRun() {
		// From 0 one increment gives 10; 245 reaches the cap of 255; at the cap the call returns
		// false and leaves rage alone, and the next frame shows game over.
		Assert.True(Rage.incrementRage());
		Assert.Equal(10, Rage.rage);
		Rage.rage = 245;
		Assert.True(Rage.incrementRage());
		Assert.Equal(255, Rage.rage);
		Assert.False(Rage.incrementRage());
		Assert.Equal(255, Rage.rage);
		Play("");
		Assert.True(Shown("gui_GO"));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void BarFillsWithRageAndAChangePlaysOuch() {
		AudioSource ouch = Find("HUD").GetComponent<Bar>().ouch;
		Assert.False(ouch.isPlaying);
		// 102 of 255 is 0.4, so the fill is 0.4 of the 200-wide box, 80; the change of rage from 0
		// plays ouch.
		Rage.rage = 102;
		Play("");
		Assert.True(ouch.isPlaying);
		Assert.Equal(new Rect(300, 510, 200, 50), GUI.drawn[0].rect);
		Assert.Equal("empty", GUI.drawn[0].image.name);
		Assert.Equal(80, GUI.drawn[1].rect.width, 3);
		Assert.Equal("full", GUI.drawn[1].image.name);
	}

	[Fact]
	public void BarTurnsToTexAltFromNineTenths() {
		// 220/255 ≈ 0.86 keeps the full texture; 230/255 ≈ 0.90 crosses nine tenths and switches
		// to texAlt.
		Rage.rage = 220;
		Play("");
		Assert.Equal("full", GUI.drawn[1].image.name);
		Rage.rage = 230;
		Play("");
		Assert.Equal("texAlt", GUI.drawn[1].image.name);
	}

	[Fact]
	public void LightTurnsFromWhiteToRed() {
		Light light = Find("Light").GetComponent<Light>();
		Assert.Equal((1f, 1f, 1f), (light.color.r, light.color.g, light.color.b));
		Rage.rage = 255;
		Play("");
		Assert.Equal((1f, 0f, 0f), (light.color.r, light.color.g, light.color.b));
	}

	[Fact]
	public void MusicCrossfadesOnceRagePasses130() {
		Music music = Find("HUD").GetComponent<Music>();
		AudioSource[] tracks = { music.calm, music.med, music.angry };
		Assert.All(tracks, track => Assert.True(track.isPlaying && track.loop));
		// At 130 calm keeps all the volume; at 140, 50 frames split it evenly between calm and
		// med, and 200 more leave only angry.
		Rage.rage = 130;
		Play("10");
		Assert.Equal(new[] { 1f, 0f, 0f }, tracks.Select(track => track.volume));
		Rage.rage = 140;
		Play("50");
		Assert.Equal(0.5f, music.calm.volume, 3);
		Assert.Equal(0.5f, music.med.volume, 3);
		Play("200");
		Assert.Equal(new[] { 0f, 0f, 1f }, tracks.Select(track => track.volume));
	}

	[Fact]
	public void DogSitsPatrolsAndChasesByRage() {
		GameObject dog = Find("Dog");
		Dog script = dog.GetComponent<Dog>();
		Assert.True(script.sittingNoise.isPlaying);
		Assert.Equal(1, dog.transform.localScale.x);
		// A player past the dog's x of 30 makes it flip its x scale to -1.
		Player.transform.position = new Vector3(35, 0, 0);
		Play("");
		Assert.Equal(-1, dog.transform.localScale.x);
		Rage.rage = 50;
		// At rage 50 the dog patrols (state 1) and heads left from 30; 300 frames on it is at x 20
		// or more and does not move further left.
		Play("30");
		Assert.Equal(1, DogState);
		Assert.True(script.patrollingNoise.isPlaying && !script.sittingNoise.isPlaying);
		Assert.True(X("Dog") < 30);
		Play("300");
		float x = X("Dog");
		Play("");
		Assert.InRange(x, 20, X("Dog"));
		// At 110 it chases (state 2), moving 4/60 a frame.
		Rage.rage = 110;
		Play("");
		x = X("Dog");
		Play("");
		Assert.Equal(2, DogState);
		Assert.True(script.chasingNoise.isPlaying);
		Assert.Equal(x + 4 / 60f, X("Dog"), 3);
	}

	[Fact]
	public void DogGivesUpTheChasePastItsLeash() {
		Rage.rage = 110;
		Play("");
		// Moved to 50.5, the chasing dog drops back to patrol, heads left again and switches its
		// noise.
		Find("Dog").transform.position = new Vector3(50.5f, 0, 0);
		Play("");
		Assert.Equal(1, DogState);
		Play("10");
		Assert.Equal(1, DogState);
		Assert.True(X("Dog") < 50.5f);
		Dog script = Find("Dog").GetComponent<Dog>();
		Assert.True(script.patrollingNoise.isPlaying && !script.chasingNoise.isPlaying);
	}

	[Fact]
	public void DogBitesOnlyThePlayer() {
		// A collider that is not the player's adds no rage; the player's entry adds 10 and plays
		// the woof.
		Find("DogBite").SendMessage("OnTriggerEnter", Find("Flower").GetComponent<Collider>());
		Assert.Equal(0, Rage.rage);
		Play("enter:DogBite");
		Assert.Equal(10, Rage.rage);
		AudioSource bark = Find("DogBite").GetComponent<AudioSource>();
		Assert.True(bark.isPlaying);
		Assert.Equal("woof", bark.clip.name);
	}

	[Fact]
	public void FlowersTurnToRosesAndThornsThatLaunchThePlayer() {
		Flower flower = Find("Flower").GetComponent<Flower>();
		Assert.Equal("pretty", Model(flower));
		Assert.False(flower.roseTrigger.enabled || flower.Thorncollider.enabled);
		// Rage 60 shows the rose with only its trigger on: entering launches the player at 6 up
		// and adds 10 rage; at 160 the thorn's solid collider does the same on a hit, at 14.
		Rage.rage = 60;
		Play("");
		Assert.Equal("rose", Model(flower));
		Assert.True(flower.roseTrigger.enabled && !flower.Thorncollider.enabled);
		Play("enter:Flower");
		Assert.Equal(6, Player.rigidbody.velocity.y);
		Assert.Equal(70, Rage.rage);
		Rage.rage = 160;
		Play("");
		Assert.Equal("thorn", Model(flower));
		Assert.True(flower.Thorncollider.enabled && !flower.roseTrigger.enabled);
		Play("hit:Flower");
		Assert.Equal(14, Player.rigidbody.velocity.y);
		Assert.Equal(170, Rage.rage);
	}

	[Fact]
	public void FlowerThresholdsAndHandlersOutOfStateOrUntagged() {
		Flower flower = Find("Flower").GetComponent<Flower>();
		// The model changes only above 50 and above 150: 50 stays pretty, 51 and 150 are rose, 151
		// is thorn.
		foreach ((float rage, string model) in new[] { (50f, "pretty"), (51f, "rose"), (150f, "rose"), (151f, "thorn") }) {
			Rage.rage = rage;
			Play("");
			Assert.Equal(model, Model(flower));
		}
		// Out of state the handlers do nothing: entering a thorn, hitting a rose or entering an
		// untagged flower leaves rage at 60 and velocity at 0.
		Play("enter:Flower");
		Rage.rage = 60;
		Play("");
		Play("hit:Flower");
		Find("Flower").tag = "Untagged";
		Play("enter:Flower");
		Assert.Equal(60, Rage.rage);
		Assert.Equal(0, Player.rigidbody.velocity.y);
	}

	[Fact]
	public void DeliveringMailCountsAndAMissedBoxAddsRage() {
		Play("enter:trigger");
		Assert.Equal(1, Carrier.mailcount);
		Assert.Equal("Delivered:1", Text("gui_mail"));
		// The new day loads at the end of this frame, so the box hidden next is a fresh one with
		// no delivery: missing it adds 10 rage while the count carries over.
		Play("enter:End");
		Play("hide:Mailbox");
		Assert.Equal(10, Rage.rage);
	}

	[Fact]
	public void AMailboxCountsOneDeliveryAndThenAddsNoRage() {
		Play("enter:trigger");
		// The second entry finds the box already delivered and counts nothing, and hiding a
		// delivered box adds no rage.
		Play("enter:trigger");
		Assert.Equal(1, Carrier.mailcount);
		Play("hide:Mailbox");
		Assert.Equal(0, Rage.rage);
	}

	[Fact]
	public void TheEndStartsANewDayCarryingTheRage() {
		Rage.rage = 40;
		Play("enter:End");
		// The first frame sends the message and loads the new day at its end; the second starts
		// it.
		Play("2");
		Assert.Equal(40, Rage.rage);
		Assert.Single(GameObject.all, g => g.name == "transcendent");
		Assert.Equal(2, Carrier.daycount);
		Assert.Equal("Day 2", Text("gui_day"));
		Assert.Equal("Day 2", Text("gui_dayFlash"));
		Assert.True(Shown("gui_dayFlash"));
		Play("62");
		Assert.False(Shown("gui_dayFlash"));
	}

	[Fact]
	public void TheExitMovesWhatHitsIt() {
		Play("hit:Exit");
		// The hit moves the player to the exit point at 90 before Update, which then rides one
		// base step, 10/60.
		Assert.Equal(90 + 10 / 60f, X("Player"), 3);
	}
}
