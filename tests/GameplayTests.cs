/*
 * Tests single gameplay scripts through the engine frame loop. Each test builds only the objects a
 * script reads and fills in its public fields. It then advances time with Run, one frame per 0.02
 * seconds, or with Host.Frame, and checks active flags, positions, animator bools and triggers.
 * Some checks read static counters or flags of the game scripts. GameTest puts these back to their
 * start values before each test, so their counts begin fresh.
 */
using System.Collections.Generic;
using System.Linq;
using SWS;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameplayTests : GameTest
{
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void CustomerArrivingSwapsPlayersThroughTheDoorWhenThereIsOne(bool isDoor)
    {
        GameObject player = new GameObject("Player"), served = Hidden("Served"), next = Hidden("Next");
        splineMove path = player.AddComponent<splineMove>();
        // The single waypoint is 0.05 units away. At speed 5 and 0.02 seconds per frame,
        // MoveTowards may move 0.1 units a frame, so the player arrives on the first frame.
        // current then equals the waypoint count of 1, and myObj becomes true.
        path.waypoints = new[] { new Vector3(0.05f, 0f, 0f) };
        PlayerController controller = Make<PlayerController>("Controller");
        controller.splineM = path;
        controller.myPLayer = served;
        controller.Player = player;
        controller.nextPlayer = next;
        controller.isOtherAvailable = true;
        controller.isDoor = isDoor;
        Animator door = Make<Animator>("Door");
        controller.door = door.gameObject;

        // Run(0.1f) is 5 frames. Without a door the served customer shows at once. With a door the
        // door's "ok" bool is expected to be set while the served customer stays hidden.
        Run(0.1f);
        Assert.Equal(!isDoor, served.activeSelf);
        Assert.Equal(isDoor, door.bools.GetValueOrDefault("ok"));
        // After 100 more frames both customers show. The moving player is hidden, and myObj and
        // the door bool are expected cleared again.
        Run(2f);
        Assert.True(served.activeSelf && next.activeSelf);
        Assert.False(player.activeSelf || path.myObj || door.bools.GetValueOrDefault("ok"));
    }

    [Fact]
    public void NextPlayersAndItemsFollowTheirTimers()
    {
        GameObject cashier = Hidden("Cashier"), myplayer = new GameObject("Me"), nextPlayer = Hidden("NextPlayer");
        ActivateNextPlayerwithTime atCashier = cashier.AddComponent<ActivateNextPlayerwithTime>();
        atCashier.isCashier = true;
        atCashier.myplayer = myplayer;
        // Enabling the cashier is expected to hide myplayer at once.
        cashier.SetActive(true);
        Assert.False(myplayer.activeSelf);

        GameObject waiting = Hidden("Waiting");
        waiting.AddComponent<ActivateNextPlayerwithTime>().NextPlayer = nextPlayer;
        waiting.SetActive(true);
        NextItemTime item = Make<NextItemTime>("Item");
        item.timeUp = 1.5f;
        item.myNextAnim = Hidden("NextItem");
        // The run covers 45 frames, then 10 more, so the next player must appear between 0.9 and
        // 1.1 seconds. The item with timeUp 1.5 still holds then, and only after the extra 0.5
        // seconds (1.6 in total) does it show its next animation and hide itself.
        Run(0.9f);
        Assert.False(nextPlayer.activeSelf);
        Run(0.2f);
        Assert.True(nextPlayer.activeSelf);
        Assert.False(item.myNextAnim.activeSelf);
        Run(0.5f);
        Assert.True(item.myNextAnim.activeSelf);
        Assert.False(item.gameObject.activeSelf);
    }

    [Fact]
    public void ScrollerMakesTheItemThatMovesToItsPlace()
    {
        // The components are added to the prefab so the instance the scroller creates carries
        // them.
        GameObject prefab = (GameObject)Resources.Load("Item");
        prefab.AddComponent<SpriteRenderer>();
        prefab.AddComponent<ItemMovementToDestination>();
        Image image = Make<Image>("Button");
        image.sprite = new Sprite();
        activateScroller scroller = image.gameObject.AddComponent<activateScroller>();
        scroller.prefab = prefab;
        scroller.mainObj = new GameObject("Place");
        scroller.mainObj.transform.position = new Vector3(2f, 0f, 0f);
        scroller.next = Hidden("Next");
        scroller.isCake = true;
        scroller.ColObj = new[] { Make<Collider2D>("Cake").gameObject };
        scroller.ColObj[0].GetComponent<Collider2D>().enabled = false;

        // The new item is expected to start at x -2 while its place is at x 2. It takes the
        // button's sprite and the cake collider is enabled. It arrives between 25 and 45 frames,
        // which is when next shows.
        scroller.EnableScroller();
        GameObject item = GameObject.Find("Item(Clone)");
        Assert.Equal(new Vector3(-2f, 0f, 0f), item.transform.position);
        Assert.Same(image.sprite, item.GetComponent<SpriteRenderer>().sprite);
        Assert.True(scroller.ColObj[0].GetComponent<Collider2D>().enabled);
        Run(0.5f);
        Assert.False(scroller.next.activeSelf);
        Run(0.4f);
        Assert.Equal(new Vector3(2f, 0f, 0f), item.transform.position);
        Assert.True(scroller.next.activeSelf);
    }

    [Fact]
    public void SeventhDustClearedSendsTheToolOnAndShowsTheWiperOnce()
    {
        Animator tool = Make<Animator>("Tool");
        // The tool starts at y 5, clear of every dust collider, until it is moved onto one.
        tool.transform.position = new Vector3(0f, 5f, 0f);
        GameObject wiper = Hidden("Wiper");
        // Eight dust pieces sit 2 units apart. Each has a hidden clearing child that holds the
        // audio and dustAnimEnd.
        for (int i = 0; i < 8; i++)
        {
            dustScript dust = Make<dustScript>("Dust" + i);
            dust.gameObject.AddComponent<Collider2D>();
            dust.transform.position = new Vector3(2f * i, 0f, 0f);
            dust.othercollider = tool.gameObject;
            GameObject clearing = Make<AudioSource>("Clearing", dust.gameObject).gameObject;
            clearing.AddComponent<dustAnimEnd>().wiper = wiper;
            clearing.SetActive(false);

            // Five frames with the tool on a dust piece are expected to enable that piece's
            // clearing child.
            tool.transform.position = dust.transform.position;
            Run(0.1f);
            Assert.True(clearing.activeSelf);
            // SendMessage calls the animation-event methods by name, in clip order: animStart
            // plays the sound, then SetActiveFalse hides the dust.
            clearing.SendMessage("animStart");
            Assert.True(clearing.GetComponent<AudioSource>().isPlaying);
            clearing.SendMessage("SetActiveFalse");
            Assert.False(dust.gameObject.activeSelf);
            // Only the seventh piece (i == 6) shows the wiper. The tool's trigger count rises to 1
            // there and stays 1 for the eighth. The wiper is hidden after each piece, so a second
            // showing would be caught.
            Assert.Equal(i == 6, wiper.activeSelf);
            Assert.Equal(i < 6 ? 0 : 1, tool.triggers.Count);
            wiper.SetActive(false);
        }
    }

    [Fact]
    public void HintMarksLightThreeWithoutRepeatingThenClearAfterThirtySeconds()
    {
        GameObject[] marks = { Hidden("Mark0"), Hidden("Mark1") };
        EnableRandomMarks hints = Make<EnableRandomMarks>("Hints");
        hints.hintMarks = marks;
        Host.Frame();
        // With two marks the static count is 1 after one frame and 3 after two more, with both
        // marks active.
        Assert.Equal(1, EnableRandomMarks.count);
        Run(0.04f);
        Assert.Equal(3, EnableRandomMarks.count);
        Assert.True(marks.All(m => m.activeSelf));

        // Frames are stepped one at a time until no mark is active. The loop is capped at 40
        // seconds of game time so it ends even if the marks never clear. The finish is expected
        // between 30 and 31 seconds, with the count back to 0.
        while (marks.Any(m => m.activeSelf) && Time.time < 40f)
        {
            Host.Frame();
        }
        Assert.InRange(Time.time, 30f, 31f);
        Assert.Equal(0, EnableRandomMarks.count);

        // Given a one-mark list, three more frames are expected to bring the count to 3 again.
        hints.hintMarks = new[] { marks[0] };
        Run(0.06f);
        Assert.Equal(3, EnableRandomMarks.count);
    }

    [Fact]
    public void CheerPlaysAtEachPositionThenStartsOver()
    {
        // The cheer needs an Animator for its triggers. Its positions are added before the first
        // frame runs.
        trigerAnim cheer = Make<Animator>("Cheer").gameObject.AddComponent<trigerAnim>();
        cheer.position.AddRange(new[] { new Vector3(1f, 0f, 0f), new Vector3(2f, 0f, 0f) });
        Host.Frame();
        trigerAnim.PlayCheer();
        Assert.Equal(new Vector3(1f, 0f, 0f), cheer.transform.position);
        // "end" is sent the way the animation event would send it. Each call moves the cheer to
        // the next position. After the second call there are three triggers in all, and a new
        // PlayCheer starts again at the first position.
        cheer.gameObject.SendMessage("end");
        Assert.Equal(new Vector3(2f, 0f, 0f), cheer.transform.position);
        cheer.gameObject.SendMessage("end");
        Assert.Equal(3, cheer.GetComponent<Animator>().triggers.Count);
        trigerAnim.PlayCheer();
        Assert.Equal(new Vector3(1f, 0f, 0f), cheer.transform.position);
    }

    [Fact]
    public void ScreenSettingsSetOrientationFrameRateSleepAndAspect()
    {
        // Adding the component alone is expected to set landscape, 60 fps, no sleep and a 16:9
        // aspect. MobileSettings switches the orientation and flips the aspect to 9:16 and back.
        Make<PotraitKroScreneko>("Settings");
        Assert.Equal((ScreenOrientation.Landscape, 60, SleepTimeout.NeverSleep, 16f / 9f),
            (Screen.orientation, Application.targetFrameRate, Screen.sleepTimeout, Camera.main.aspect));
        UtilityAds.MobileSettings(UtilityAds.potrait);
        Assert.Equal((ScreenOrientation.Portrait, 9f / 16f), (Screen.orientation, Camera.main.aspect));
        UtilityAds.MobileSettings(UtilityAds.landscape);
        Assert.Equal((ScreenOrientation.Landscape, 16f / 9f), (Screen.orientation, Camera.main.aspect));
    }

    [Theory]
    [InlineData(1920, 1280, -18.39f, 18.39f, -4.5f, 4f)]
    [InlineData(1024, 768, -19f, 19f, -3.9f, 4f)]
    [InlineData(1920, 1080, -1f, 1f, -5.2f, 4.8f)]
    public void ScreenShapeSetsTheDragLimitsThatCameraAndCraneHoldTo(int width, int height, float left, float right, float xmin, float xmax)
    {
        (Screen.width, Screen.height) = (width, height);
        // The limits of -1 and 1 are the base values. multiRez is added while hidden, gets its
        // fields, and is then activated so its enable code sees them. The expected limits for each
        // screen shape come from the InlineData rows.
        camMove cam = Camera.main.gameObject.AddComponent<camMove>();
        cam.extreamLeft.x = -1f;
        cam.extreamRight.x = 1f;
        dragCrane crane = Make<dragCrane>("Crane");
        crane.gameObject.AddComponent<Collider2D>();
        crane.transform.position = new Vector3(0f, 3f, 0f);
        multiRez rez = Hidden("Rez").AddComponent<multiRez>();
        rez.camMovement = cam;
        rez.dragCrane = crane;
        rez.gameObject.SetActive(true);

        // A drag of 100000 pixels pushes the camera past any limit, so its x shows where it is
        // clamped. A leftward drag ends at the right limit.
        Input.touches.Add(new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(-1e5f, 0f) });
        Host.Frame();
        Assert.Equal(right, cam.transform.position.x);
        Input.touches.Add(new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(1e5f, 0f) });
        Host.Frame();
        Assert.Equal(left, cam.transform.position.x);

        // A Began touch at the crane's position picks it up. Moved touches far left and right
        // clamp x to xmin and xmax while y stays 3. After Ended, a Moved touch no longer moves the
        // crane.
        Tap(new Vector2(0f, 3f));
        Tap(new Vector2(-50f, 3f), TouchPhase.Moved);
        Assert.Equal(new Vector3(xmin, 3f, 0f), crane.transform.position);
        Tap(new Vector2(50f, 3f), TouchPhase.Moved);
        Assert.Equal(new Vector3(xmax, 3f, 0f), crane.transform.position);
        Tap(new Vector2(50f, 3f), TouchPhase.Ended);
        Tap(new Vector2(0f, 3f), TouchPhase.Moved);
        Assert.Equal(new Vector3(xmax, 3f, 0f), crane.transform.position);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void TrolleyTextHidesOrSlidesOutAndTheNextShows(bool isLastTrolly)
    {
        GameObject text1 = Make<Animator>("Text1").gameObject, trolley = Hidden("Trolley");
        enableMytext texts = trolley.AddComponent<enableMytext>();
        texts.text1 = text1;
        texts.text2 = Hidden("Text2");
        texts.isLastTrolly = isLastTrolly;
        trolley.SetActive(true);
        // Enabling the trolley is expected to keep text1 and fire its "out" trigger for the last
        // trolley, or hide text1 otherwise. text2 shows in both cases.
        Assert.Equal(isLastTrolly, text1.activeSelf);
        Assert.Equal(isLastTrolly, text1.GetComponent<Animator>().triggers.Contains("out"));
        Assert.True(texts.text2.activeSelf);
    }

    [Fact]
    public void SmallBehavioursFollowVenueToggleSortingAndBackKey()
    {
        SceneVenue vegetables = Make<SceneVenue>("Vegetables");
        vegetables.isVegetableScene = true;
        GameObject other = Make<SceneVenue>("Other").gameObject;
        // isVeg follows the venue disabled last: the vegetable venue sets it true, then the other
        // venue sets it false.
        vegetables.gameObject.SetActive(false);
        Assert.True(SceneVenue.isVeg);
        other.SetActive(false);
        Assert.False(SceneVenue.isVeg);

        toggleOnOff toggle = Make<toggleOnOff>("Toggle");
        toggle.myToggle = new GameObject("Checkmark");
        toggle.accepted = Make<Button>("Accept");
        // Each click flips the checkmark and the Accept button together, starting from on.
        toggle.ToggleClicked();
        Assert.False(toggle.myToggle.activeSelf || toggle.accepted.interactable);
        toggle.ToggleClicked();
        Assert.True(toggle.myToggle.activeSelf && toggle.accepted.interactable);

        SetParticleSortingLayer sorting = Make<Renderer>("Sparkles").gameObject.AddComponent<SetParticleSortingLayer>();
        sorting.gameObject.AddComponent<ParticleSystem>();
        sorting.sortingLayerName = "Front";
        sorting.sortOrder = 4;
        // One frame lets the component copy the layer name and order onto the Renderer.
        Host.Frame();
        Assert.Equal(("Front", 4), (sorting.GetComponent<Renderer>().sortingLayerName, sorting.GetComponent<Renderer>().sortingOrder));

        GameObject exit = Hidden("ExitDb");
        Make<GpEscape>("Escape").exitDb = exit;
        // Escape toggles the exit dialog: the first press shows it and the second hides it.
        Input.keysDown.Add(KeyCode.Escape);
        Host.Frame();
        Assert.True(exit.activeSelf);
        Input.keysDown.Add(KeyCode.Escape);
        Host.Frame();
        Assert.False(exit.activeSelf);
    }
}
