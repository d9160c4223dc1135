using System;
using System.Linq;
using UnityEngine;
using Gamelogic.Grids;
using Xunit;

public class FieldTests
{
    Play play;

    // A level: the start (0,0) heading (0,1), NormalCells at (0,1)..(0,n), and the given cells
    // ("X Y FEATURE... field=value..."); a given cell replaces the lane's, a bare "X Y" removes it.
    void Load(int n, params string[] cells)
    {
        Func<string, string> key = c => string.Join(" ", c.Split(' ').Take(2));
        var all = Enumerable.Range(1, n).Select(y => "0 " + y + " NormalCell").Where(l => !cells.Any(c => key(c) == key(l)))
            .Concat(cells.Where(c => c.Split(' ').Length > 2));
        string map = "start 0 1\npath 0 0 0 " + n + "\ncell 0 0 StartCell\n" + string.Concat(all.Select(c => "cell " + c + "\n"));
        play = new Play(map, map).Level(1);
    }

    // Runs frames until the fox stands on (x, y), failing if it does not get there; returns the frames taken.
    int To(int x, int y)
    {
        var cell = new FlatHexPoint(x, y);
        int frames = 0;
        for (; frames < 90 && Play.Fox.currentCellPoint != cell; frames++)
            Assert.DoesNotContain("Exception", play.Run("frames 1"));
        Assert.Equal(cell, Play.Fox.currentCellPoint);
        return frames;
    }

    string Direction { get { return Host.GetField(Play.Fox, "currentDirection").ToString(); } }

    static Transform Cell(int x, int y) { return GameObject.Find("Cell " + x + "," + y).transform; }

    [Fact]
    public void KeysAndTouchesTurnTheFoxLeftAndRight()
    {
        string[] field = Enumerable.Range(-3, 4).SelectMany(x => Enumerable.Range(0, 8).Select(y => x + " " + y + " NormalCell"))
            .Where(c => c != "0 0 NormalCell").ToArray();
        Load(0, field);
        play.Run("frames 5", "key LeftArrow");
        To(-1, 1);
        play.Run("key RightArrow");
        To(-1, 2);
        play.Run("touch 100");
        To(-2, 3);
        play.Run("touch 1000");
        To(-2, 4);
        // Pressed past the cell's end: the fox goes on to the next cell and turns there.
        play.Run("frames 15", "key LeftArrow", "frames 1");
        Assert.Equal("(0, 1)", Direction);
        To(-2, 5);
        Assert.Equal("(-1, 1)", Direction);
        To(-3, 6);
    }

    bool Shows(string text) { return play.Show().Contains(text); }

    static bool Drop(int x, int y) { return Cell(x, y).FindChild("Bonus").gameObject.activeSelf; }

    [Fact]
    public void DropsCountOnceAndComeBackOnRestartAndOnARewindFromTheCheckpointIfTakenAfterIt()
    {
        // A ring of six cells: one left turn a cell leads the fox round it and over the first drop twice
        // (the start is the finish on a map without one).
        Load(0, "-1 1 BonusCell", "-2 1 ReviveCell direction=0,-1", "-2 0 BonusCell", "-1 -1 NormalCell", "0 -1 NormalCell", "-2 2 NormalCell",
            "9 9 FinishCell");
        play.Run("frames 2");
        for (int i = 0; i < 7; i++)
            play.Run("key LeftArrow", "frames 1");
        To(-1, 1);
        Assert.False(Drop(-1, 1));
        To(-1, -1);
        To(0, -1);
        To(0, 0);
        To(-1, 1);
        To(-2, 2);
        Assert.True(Shows("Drops: 2"));
        play.Run("frames 30");
        Assert.True(Shows("GameOverScreen/Rewind [button]"));

        play.Run("click GameOverScreen.Rewind", "frames 2");
        Assert.False(Shows("Canvas/GameOverScreen"));
        Assert.Equal(new FlatHexPoint(-2, 1), Play.Fox.currentCellPoint);
        Assert.True(Shows("Drops: 1"));
        Assert.False(Drop(-1, 1));
        Assert.True(Drop(-2, 0));
        To(-2, 0);
        play.Run("frames 2");
        Assert.True(Shows("Drops: 2"));
        play.Run("frames 30");
        Assert.True(Shows("Canvas/GameOverScreen [image]"));
        Assert.False(Shows("Rewind [button]"));

        play.Run("click Gameplay.Restart", "frames 2");
        Assert.True(Shows("Drops: 0"));
        Assert.True(Drop(-1, 1) && Drop(-2, 0));
    }

    [Fact]
    public void ABoostSpeedsTheFoxUpAndHandsItItsTrail()
    {
        Load(8, "0 2 BoostCell");
        To(0, 1);
        Transform trail = Cell(0, 2).FindChild("Boost");
        int plain = To(0, 2);
        Assert.Equal(Play.Fox.transform, trail.parent);
        Assert.True(To(0, 3) < plain * 0.8);
    }

    [Fact]
    public void SlowAndSwampCellsSlowTheFoxAndSwampSinksIt()
    {
        Load(10, "0 2 SlowCell", "0 7 SwampCell");
        To(0, 1);
        int plain = To(0, 2);
        Assert.True(To(0, 3) > plain * 1.3);
        To(0, 5);
        To(0, 7);
        Assert.True(To(0, 8) > plain * 1.3);
        Assert.True(Play.Fox.transform.position.y < 0.9f);
    }

    [Fact]
    public void JumpCellsCarryTheFoxTheLengthsCharacterComputes()
    {
        Load(24, "0 1 JumpCell", "0 2", "0 3", "0 5 JumpCell slowJump=true", "0 6", "0 7", "0 9 BoostCell", "0 10 JumpCell", "0 11", "0 12", "0 13",
            "0 15 ShiftGravityCell", "0 16", "0 18 MovingJumpCell", "0 19", "0 20", "18 8 NormalCell", "18 11 NormalCell");
        // Three cells a jump; one more after a boost; a shift jump goes jumpShiftLength.
        To(0, 1);
        To(0, 4);
        To(0, 5);
        To(0, 8);
        To(0, 10);
        To(0, 14);
        To(0, 15);
        To(0, 17);
        To(0, 18);
        To(0, 21);
        To(0, 22);
    }

    [Fact]
    public void IceHoldsATurnUntilTheFoxLeavesIt()
    {
        Load(3, "0 1 SlipperyCell", "0 2 SlipperyCell", "-1 4 NormalCell");
        To(0, 1);
        play.Run("key LeftArrow");
        To(0, 2);
        To(0, 3);
        Assert.Equal("(-1, 1)", Direction);
        To(-1, 4);
    }

    [Fact]
    public void RotateCellsTurnTheFoxBy120And240Degrees()
    {
        Load(1, "0 1 RotateCell", "-1 1 RotateCell is240=true", "-1 2 NormalCell");
        To(0, 1);
        Assert.Equal("(-1, 0)", Direction);
        To(-1, 1);
        Assert.Equal("(0, 1)", Direction);
        To(-1, 2);
    }

    [Fact]
    public void AWallAHoleAMissingCellOrACellTooHighOrTooLowEndsTheRun()
    {
        // Half a level up is a step; a whole level up or more than 1.1 down is not.
        foreach (var (cells, last) in new[] { ("0 1 WallCell", 0), ("0 1 HoleCell", 0), ("0 2", 1), ("0 1 NormalCell level=1", 0),
            ("0 1 NormalCell level=0.5;0 2 NormalCell level=1;0 3 NormalCell level=-0.2", 2) })
        {
            Load(3, cells.Split(';'));
            To(0, last);
            play.Run("frames 40");
            Assert.Equal(new FlatHexPoint(0, last), Play.Fox.currentCellPoint);
            string screen = play.Show();
            Assert.Contains("GameOverScreen [image]", screen);
            Assert.DoesNotContain("Rewind", screen);
        }
    }

    [Fact]
    public void ATeleportCarriesTheFoxToItsTarget()
    {
        Load(1, "0 1 TeleportCell targetCell=3,0", "3 0 NormalCell", "3 1 NormalCell");
        To(0, 1);
        To(3, 0);
        To(3, 1);
    }

    [Fact]
    public void AMovingPlatformCarriesItsCellKillsAFoxThatStaysOnItAndAJumpFromItLandsOnAnother()
    {
        Load(3, "0 2 MovingCell NormalCell direction=1,0,0 speed=3 distance=3");
        Vector3 start = Cell(0, 2).position;
        To(0, 2);
        play.Run("frames 5");
        Vector3 cell = Cell(0, 2).position, fox = Play.Fox.transform.position;
        Assert.True((cell - start).magnitude > 1.5f);
        Assert.True(new Vector2(fox.x - cell.x, fox.z - cell.z).magnitude < 0.6f);
        play.Run("frames 60");
        Assert.Equal(new FlatHexPoint(0, 2), Play.Fox.currentCellPoint);
        Assert.True(Shows("GameOverScreen [image]"));

        // A moving jump from a fast platform lands on the slow one that lies where the flight ends.
        Load(1, "0 2 MovingJumpCell MovingCell speed=2 distance=20", "3 3 MovingCell NormalCell speed=0.3", "3 4 NormalCell", "0 5 HoleCell",
            "18 8 NormalCell", "18 11 NormalCell");
        To(0, 2);
        To(3, 3);
    }

    [Fact]
    public void ATriggerRaisesOrShowsItsTargetAndARestartPutsItBack()
    {
        Load(4, "0 1 TriggerHeightChange targetCell=0,3 heightDelta=1 moveTime=0.2");
        To(0, 2);
        play.Run("frames 40");
        // Raised a whole level, the cell ahead is too high.
        Assert.Equal(0.7f, Cell(0, 3).position.y, 3);
        Assert.True((bool)Host.GetField(Host.GetField(Cell(0, 1).GetComponent<TriggerHeightChange>(), "coroutine"), "done"));
        Assert.Equal(new FlatHexPoint(0, 2), Play.Fox.currentCellPoint);
        play.Run("click Gameplay.Restart", "frames 1");
        Assert.Equal(0f, Cell(0, 3).position.y, 3);

        // The button shows the hidden cell; after a restart it is hidden again and a press shows it once more.
        Load(7, "0 2 TriggerShowHide targetCell=0,5", "0 5 NormalCell m_active=false", "0 7 FinishCell");
        To(0, 3);
        GameObject shown = Cell(0, 5).gameObject;
        To(0, 7);
        play.Run("click Gameplay.Restart", "frames 1");
        Assert.False(shown.activeSelf);
        To(0, 4);
        To(0, 7);
    }
}
