/*
 * Checks game rules with no scene loaded: the round loop counter, move safety on a small
 * hand-built board, change notification, agreement of player modes, and enemy fall timing driven
 * by Engine.Run. Tests that build objects start with Engine.Reset so objects from earlier tests do
 * not carry over. The assembly attribute turns off parallel runs because the tests share static
 * state, such as Play's environment variables.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Rules the jobs rest on that need no running scene.</summary>
public class RuleTests
{
	[Fact]
	public void RoundLoopWrapsAtMaxAndReportsTheCycleBackToStart()
	{
		// A loop of size 3 counts 0, 1, 2 and then wraps. NextLoop returns true only when it gets
		// back to start.
		var loop = new RoundManager.stROUND(3).move;
		loop.PlusStart();                   // start 1
		Assert.Equal(1, loop.now);
		Assert.False(loop.NextLoop());      // 2
		Assert.False(loop.NextLoop());      // wraps to 0
		Assert.Equal(0, loop.now);
		Assert.True(loop.NextLoop());       // back at 1
		loop.PlusStart(); loop.PlusStart(); // 2, then wraps to 0
		Assert.Equal(0, loop.start);
	}

	/// <summary>
	/// Builds a board from text rows, with row 0 first. p is pink, g is green, k is kuma1 and any
	/// other character is none. pave is width by height, and ImageTile_init runs once tileList is
	/// filled.
	/// </summary>
	static BoardManager Board(params string[] rows)
	{
		Engine.Reset();
		var board = new GameObject("Board").AddComponent<BoardManager>();
		board.tileParts.pave = new Vector2(rows[0].Length, rows.Length);
		board.tileList = new List<List<BoardManager.stBOARD_STATUS>>();
		for (int y = 0; y < rows.Length; y++)
		{
			var row = new List<BoardManager.stBOARD_STATUS>();
			for (int x = 0; x < rows[y].Length; x++)
			{
				var t = new BoardManager.stBOARD_STATUS();
				t.type = rows[y][x] == 'p' ? BoardManager.enBOARD_TYPE.pink : rows[y][x] == 'g' ? BoardManager.enBOARD_TYPE.green
					: rows[y][x] == 'k' ? BoardManager.enBOARD_TYPE.kuma1 : BoardManager.enBOARD_TYPE.none;
				row.Add(t);
			}
			board.tileList.Add(row);
		}
		board.ImageTile_init();
		return board;
	}

	[Fact]
	public void MoveSafetyCountsDangoAndRefusesKumaOrLeavingTheBoard()
	{
		var board = Board(
			".p.g",
			"....",
			"k...");
		var origin = new Vector2(0, 0);
		// From (0,0), moving right 3 passes p at x 1 and g at x 3, so the count is 2. Moving right
		// 1 reaches only p, so the count is 1.
		Assert.Equal(2, board.GetMoveSafety((int)BoardManager.enCHAR_DIR.right, 3, origin));
		Assert.Equal(1, board.GetMoveSafety((int)BoardManager.enCHAR_DIR.right, 1, origin));
		// From x 2, a move of 3 leaves the 4-wide board. Moving down 2 lands on k at row 2, and
		// moving up 1 leaves the board; each gives -1.
		Assert.Equal(-1, board.GetMoveSafety((int)BoardManager.enCHAR_DIR.right, 3, new Vector2(2, 0)));
		Assert.Equal(-1, board.GetMoveSafety((int)BoardManager.enCHAR_DIR.down, 2, origin));
		Assert.Equal(-1, board.GetMoveSafety((int)BoardManager.enCHAR_DIR.up, 1, origin));

		// IsMoveSafety is true for an empty tile and false wherever GetMoveSafety gives -1.
		Assert.True(board.IsMoveSafety((int)BoardManager.enCHAR_DIR.down, 1, origin));
		Assert.False(board.IsMoveSafety((int)BoardManager.enCHAR_DIR.down, 2, origin));
		Assert.False(board.IsMoveSafety((int)BoardManager.enCHAR_DIR.left, 1, origin));
	}

	[Fact]
	public void ANotifierOfAReferenceTypeTakesItsFirstValueAndTellsOnlyChanges()
	{
		var told = new List<string>();
		// The constructor value counts as the first value, so setting it again tells no one and
		// only the change to きなこ is reported. The last line sets a value on a notifier made
		// without one.
		var name = new NotificationObject<string>("あん");
		name.action += told.Add;
		name.Value = "あん";
		name.Value = "きなこ";
		Assert.Equal(new[] { "きなこ" }, told);
		new NotificationObject<string>().Value = "ごま";
	}

	[Fact]
	public void PlayerModesMatchOnlyWhenEveryHumanHasReportedTheSameOne()
	{
		Engine.Reset();
		var list = new GameObject("PlayerList").AddComponent<PlayerListManager>();
		// Three humans, one still at -1, and a CPU at mode 5. The check fails here and passes once
		// the -1 becomes 2, so the CPU's mode does not count.
		foreach (var mode in new[] { -1, 2, 2 })
			list.playerList_mst.Add(new PlayerListManager.stPLAYER_INFO { entrant = PlayerListManager.enENTRANT.player, modeReceive = mode });
		list.playerList_mst.Add(new PlayerListManager.stPLAYER_INFO { entrant = PlayerListManager.enENTRANT.cpu, modeReceive = 5 });
		Assert.False(list.IsAllMatchPlayerMode());
		// The entry is copied, changed and stored back into the list.
		var first = list.playerList_mst[0];
		first.modeReceive = 2;
		list.playerList_mst[0] = first;
		Assert.True(list.IsAllMatchPlayerMode());
	}

	[Fact]
	public void EnemiesFallAtTheirChangedIntervalAndMoreFallSpawnsABurst()
	{
		Engine.Reset();
		var enemies = new GameObject("Enemies").AddComponent<EnemyManager>();
		enemies.setPrefabs = new[] { new GameObject("momiji") };
		enemies.dummyObject = new GameObject("dummy");
		// Nothing falls in the first 0.1 s. With a 1 s interval, 2.5 s of running gives 3.
		Engine.Run(0.1f);
		var fallen = GameObject.Find("clone_momiji").transform;
		Assert.Equal(0, fallen.childCount);
		enemies.ChangeFallWait(EnemyManager.enENEMY.momiji, 1f);
		Engine.Run(2.5f);
		Assert.Equal(3, fallen.childCount);
		enemies.MoreFall(EnemyManager.enENEMY.momiji, 0.5f);
		Engine.Run(0.6f);
		// After MoreFall, the burst is checked as a range instead of an exact count.
		Assert.InRange(fallen.childCount, 30, 34);
	}
}
