/*
 * Checks the collect-and-finish flow: diamonds flying into the on-screen container, the chest that
 * opens and ends a level, and the drop spawner's grow, fall and respawn cycle. Each test builds
 * bare objects, sends trigger messages, runs the clock and checks sprites, sounds, positions and
 * saved progress.
 */
using UnityEngine;
using Xunit;

public class ChestTests {
	[Fact]
	public void DiamondsFillContainer() {
		Scene.Reset();
		GameObject[] diamonds = new GameObject[4];
		GameObject row = Scene.Make("row", null);
		for(int i = 0; i < 4; i++) {
			diamonds[i] = Scene.Make("d", row.transform, typeof(tk2dSprite), typeof(tk2dSpriteAnimator), typeof(BoxCollider), typeof(Diamond));
		}
		row.transform.position = new Vector3(100, 50, 0);
		GameObject ball = Lv.Ball(row);
		// The container hangs under the camera's upper-left anchor. It has numbered slots, each
		// holding a "diamond" child.
		Transform box = Camera.main.transform.Find("Anchor (UpperLeft)/diamond");
		Lv.Send(diamonds[0], "OnTriggerEnter", ball);
		// The same diamond is entered twice, yet slot 2 stays hidden below, so a second touch adds
		// nothing.
		Lv.Send(diamonds[0], "OnTriggerEnter", ball);
		Assert.True(Lv.Played("diamond-take"));
		tk2dSprite first = box.Find("1/diamond").GetComponent<tk2dSprite>();
		Assert.True(first.gameObject.active);
		Engine.Run(0.1f);
		// The slot icon grows past 0.5 and settles at 0.44 by 0.4 s. Meanwhile the diamond rises
		// above y 53 while keeping x 100.
		Assert.True(first.scale.x > 0.5f);
		Engine.Run(0.3f);
		Assert.Equal(0.44f, first.scale.x, 3);
		Assert.Equal(100, diamonds[0].transform.position.x, 3);
		Assert.True(diamonds[0].transform.position.y > 53);
		Assert.False(box.Find("2/diamond").gameObject.active);
		Engine.Run(0.12f);
		Assert.True(Lv.Played("diamond-explosion"));
		Engine.Run(0.1f);
		Assert.False(diamonds[0].active);
		// All four diamonds are sent an enter, including the one already taken. After that the
		// container is expected to report a size of 3, with slot 3 shown.
		foreach(GameObject d in diamonds) {
			Lv.Send(d, "OnTriggerEnter", ball);
			Engine.Run(0.4f);
		}
		Assert.Equal(3, box.GetComponent<DiamondContainer>().GetSize());
		Assert.True(box.Find("3/diamond").gameObject.active);
		Lv.Clean();
	}

	[Fact]
	public void ChestFinishesLevelAndNextLoadsNextCave() {
		Scene.Reset();
		Lv.Cave("cave-1");
		GameObject chest = Scene.Make("chest", null, typeof(tk2dSprite), typeof(tk2dSpriteAnimator), typeof(BoxCollider), typeof(Chest));
		GameObject ball = Lv.Ball(chest);
		Lv.Form(ball, "WoodState");
		Assert.Null(GameObject.Find("menu-finish-level"));
		Camera.main.transform.position = new Vector3(100, 50, 0);
		Lv.Send(chest, "OnTriggerEnter", ball);
		// Opening disables the chest's collider, so only the first touch counts.
		Assert.False(chest.collider.enabled);
		Assert.True(Lv.Played("chest-open"));
		Assert.Equal("chest", Lv.Shown(chest));
		// Opening marks this cave's chest as open and the next cave's chest as unlocked in the
		// saved game data.
		Assert.Equal("chest-open", ((GameDto.InfoLevel)PlayerPreference.gameDto.cave["cave-1"]).spriteChest);
		Assert.Equal("chest-unlock", ((GameDto.InfoLevel)PlayerPreference.gameDto.cave["cave-2"]).spriteChest);
		Engine.Run(0.6f);
		Assert.Equal("default", Lv.Form(ball));
		// After 0.6 s the ball is back in its default form. The finish menu takes the camera's x
		// and y with z -11.
		Assert.Equal(new Vector3(100, 50, -11), GameObject.Find("menu-finish-level").transform.position);
		GameObject.Find("menu-finish-level/next").GetComponent<tk2dUIItem>().Click();
		Engine.Run(2);
		Assert.Equal("cave-2", Application.loadedLevelName);
		// "next" loads cave-2 and raises CurrentLevel from 1 to 2.
		Assert.Equal(2, PlayerPreference.CurrentLevel);
		Lv.Clean();
	}

	[Fact]
	public void DropsGrowFallAndFollow() {
		Scene.Reset();
		GameObject holder = Scene.Make("drops", null, typeof(Drop));
		// The drop starts 10 units above the destination at the origin.
		Scene.Make("start-position", holder.transform).transform.localPosition = new Vector3(0, 10, 0);
		Scene.Make("dest-position", holder.transform);
		Scene.Wake(holder);
		Engine.Run(0.3f);
		Transform drop = holder.transform.Find("drop");
		// At 0.3 s the drop is still at its start and partly grown, with scale between 0.4 and
		// 0.7.
		Assert.Equal(10, drop.position.y);
		Assert.InRange(drop.GetComponent<tk2dSprite>().scale.x, 0.4f, 0.7f);
		Engine.Run(0.95f);
		// By 1.25 s it is falling, between y 3 and 7. By 2.5 s it is gone, and 1.1 s later a new
		// drop exists.
		Assert.InRange(drop.position.y, 3, 7);
		Engine.Run(0.85f);
		Engine.Run(0.4f);
		Assert.Null(holder.transform.Find("drop"));
		Engine.Run(1.1f);
		Assert.NotNull(holder.transform.Find("drop"));
		Lv.Clean();
	}
}
