/*
 * Drives the game through its Editor and Level scenes and checks the resulting hierarchy. Most
 * tests hand Player.Play a script of ';'-separated commands (a click on a script's method with
 * arguments, waits in seconds, key presses, tree and screen dumps) and search its text output for
 * lines of the form "path active (x, y, z) state". One test builds the Editor scene itself through
 * Engine.BuildScene and calls the builder's methods by reflection. Tests that take several tree
 * dumps split the output on "Music active" so that each dump falls in its own segment.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class EditorTests
{
    /// <summary>
    /// Pieces are appended as their parent's last child, so this returns the component on the piece
    /// placed most recently, or default when that child lacks it.
    /// </summary>
    private static T Last<T>(GameObject parent)
    {
        return parent.transform.Cast<Transform>().Last().GetComponent<T>();
    }

    [Fact]
    public void TheEditorMovesItsMarkerAndPlacesNumberedPiecesUnderTheirParents()
    {
        string output = new Player().Play("Editor", "click ObjectBuilderScript.ChangePositionDown;click ObjectBuilderScript.ChangePositionRight;click ObjectBuilderScript.ChangePositionRight;click ObjectBuilderScript.ChangePositionUp;click ObjectBuilderScript.ChangePositionLeft;click ObjectBuilderScript.ChangePositionDown;"
            + "click ObjectBuilderScript.LobCrossUp;click ObjectBuilderScript.LobDirectVertical;click ObjectBuilderScript.PlaceJumper;click ObjectBuilderScript.PlaceThorns;click ObjectBuilderScript.PlaceDoorButton;click ObjectBuilderScript.PlaceJumperButton;click ObjectBuilderScript.PlaceDoorHor;tree");
        // The marker moves two steps right and one left, two down and one up, a net one right and
        // one down; the pieces then sit at its x and z, and Jumper_0 to Door_4 draw from one
        // counter shared by all kinds while stops are numbered apart.
        Assert.Contains("ObjectBuilderScript/Marker active (2, -2, 2)", output);
        Assert.Contains("ObjectBuilderScript/PlacerSpriteLobs/SpriteLobCrossPref(Clone) active (2, 0, 2)", output);
        Assert.Contains("ObjectBuilderScript/PlacerSpriteLobs/SpriteLobDirectPref(Clone) active (2, 0, 2)", output);
        Assert.Contains("ObjectBuilderScript/PlacerStops/StopPoint_0 active (2, -1.44, 2)", output);
        Assert.Contains("ObjectBuilderScript/PlacerButtons/Jumper_0 active (2, -0.47, 2)", output);
        Assert.Contains("ObjectBuilderScript/PlacerObstacles/Thorns_1 active (2, 0, 2)", output);
        Assert.Contains("ObjectBuilderScript/PlacerButtons/BtnDoor_2 active (2, 0, 2)", output);
        Assert.Contains("ObjectBuilderScript/PlacerButtons/BtnJumper_3 active (2, 0, 2)", output);
        Assert.Contains("ObjectBuilderScript/PlacerStops/StopPoint_1 active (2, -1.44, 4)", output);
        Assert.Contains("ObjectBuilderScript/PlacerStops/StopPoint_2 active (2, -1.44, 0)", output);
        Assert.Contains("ObjectBuilderScript/PlacerDoors/Door_4 active (2, 0.24, 2)", output);
    }

    [Fact]
    public void EachTilePlacesAStopThatLetsThroughTheWaysItsShapeHas()
    {
        Engine.BuildScene(() => Scenes.Build("Editor"));
        ObjectBuilderScript builder = GameObject.Find("ObjectBuilderScript").GetComponent<ObjectBuilderScript>();
        var tiles = new (string method, string ways)[]
        {
            ("LobFour", "URDL"), ("LobRightDown", "RD"), ("LobUpRight", "UR"), ("LobUpLeft", "UL"), ("LobLeftDown", "DL"),
            ("LobCrossUp", "URL"), ("LobCrossRight", "URD"), ("LobCrossDown", "RDL"), ("LobCrossLeft", "UDL"),
            ("LobStopUp", "D"), ("LobStopRight", "L"), ("LobStopDown", "U"), ("LobStopLeft", "R"), ("PlaceDoorVert", ""),
        };
        foreach (var tile in tiles)
        {
            typeof(ObjectBuilderScript).GetMethod(tile.method).Invoke(builder, null);
            // After each call the newest stop's open ways are spelled in U, R, D, L order; a
            // LobStop tile opens only the side opposite its name, and the door's stop opens none.
            StopLogic stop = Last<StopLogic>(builder.PlacerStops);
            string ways = (stop.CanMoveUp ? "U" : "") + (stop.CanMoveRight ? "R" : "") + (stop.CanMoveDown ? "D" : "") + (stop.CanMoveLeft ? "L" : "");
            Assert.Equal(tile.ways, ways);
        }
        // The door's first checkpoint sits at z 0 and opens Up; its second is the newest stop and
        // opens Down.
        DoorLogic door = Last<DoorLogic>(builder.PlacerDoors);
        Assert.Equal(new Vector3(2f, -1.44f, 0f), door.CheckpointRef1.transform.localPosition);
        Assert.Equal(LevelCheckpointDirection.Up, door.Checkpoint1DirOpen);
        Assert.Same(Last<StopLogic>(builder.PlacerStops), door.CheckpointRef2);
        Assert.Equal(LevelCheckpointDirection.Down, door.Checkpoint2DirOpen);
    }
}

public class LevelPiecesTests
{
    [Fact]
    public void APlacedDoorClosesDownAndOpensUpOnlyWhenItsStateChanges()
    {
        string output = new Player().Play("Editor", "click ObjectBuilderScript.PlaceDoorVert;click DoorLogic.CheckOpenness Up false;wait 0.2;tree;click DoorLogic.CheckOpenness Up false;wait 0.2;tree;click DoorLogic.CheckOpenness Up true;wait 0.2;tree");
        // Output before the first dump lands in trees[0], so trees[1] to trees[3] hold the three
        // dumps.
        string[] trees = output.Split("Music active");
        Assert.Contains("PlacerDoors/Door_0 active (0, -0.96, 0)", trees[1]);
        // A second false leaves the door at -0.96, 1.2 below its open 0.24, instead of lowering it
        // again to -2.16.
        Assert.Contains("PlacerDoors/Door_0 active (0, -0.96, 0)", trees[2]);
        Assert.Contains("PlacerDoors/Door_0 active (0, 0.24, 0)", trees[3]);
    }

    [Fact]
    public void TheSideDoorClosesAndOpensTheWayUpOnceEach()
    {
        string closed = new Player().Play("Level", "click Door2Logic.CloseDoor true;click Door2Logic.CloseDoor false;wait 2;key RightArrow;key UpArrow;wait 1;tree");
        Assert.Contains("Town/SideDoor active (-32, 0, -78) Close", closed);
        // With the door closed the hero ends short at z -69.86, while with it opened he reaches
        // -78, the door's own z.
        Assert.Contains("HeroRichPref(Clone) active (-30.1, -1.5, -69.86) Running", closed);

        string opened = new Player().Play("Level", "click Door2Logic.CloseDoor true;click Door2Logic.OpenDoor true;click Door2Logic.OpenDoor false;wait 2;key RightArrow;key UpArrow;wait 1;tree");
        Assert.Contains("Town/SideDoor active (-32, 0, -78) Open", opened);
        Assert.Contains("HeroRichPref(Clone) active (-39.22, -1.5, -78) Running", opened);
    }

    [Fact]
    public void TheLeftDoorOpensOnceAndStaysOpen()
    {
        string output = new Player().Play("Level", "click Door3Logic.OpenDoor true;click Door3Logic.OpenDoor false;wait 2;key LeftArrow;wait 1.6;key Escape;wait 1;tree");
        Assert.Contains("Town/LeftDoor active (-30.1, 0, -106) Open", output);
        // With the left door open, the hero walking left ends at z -108, two past the door at
        // -106.
        Assert.Contains("HeroRichPref(Clone) active (-30.1, -1.5, -108) Stopping", output);
    }

    [Fact]
    public void OnTheWayLeftTheKeyFloatsTheCoinGoesAndTheTutorialShowsOnce()
    {
        string output = new Player().Play("Level", "wait 2;key LeftArrow;wait 1.1;tree;wait 0.5;screen;key Escape;wait 1;key RightArrow;wait 1;screen;tree");
        string[] trees = output.Split("Music active");
        Assert.Contains("Town/GoldKey/Anim active (0, 0, 0) Float", trees[1]);
        Assert.Contains("Town/Coin/Anim active (0, 0, 0) Float", trees[1]);
        Assert.Contains("LevelContoller/PanelTutorial/Page: [TutorialPage1]", trees[1]);
        // The coin is gone by the second dump, after the hero has walked left and back right.
        Assert.DoesNotContain("Town/Coin", trees[2]);
        // The end of the first segment, from its last "playing: Music", must show no tutorial
        // page.
        Assert.DoesNotContain("PanelTutorial/Page:", trees[1].Substring(trees[1].LastIndexOf("playing: Music")));
    }
}
