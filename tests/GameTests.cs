using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
    const string upload = "http://exchange.scoreboard.example/ignl/bowling/uploadscore.php";

    /// <summary>
    /// Formats the alpha of the single active GUITexture with two decimals in the invariant
    /// culture, so the comparison does not depend on the machine's decimal separator. Single throws
    /// if no GUITexture or more than one is active.
    /// </summary>
    static string Alpha() { return Engine.Active<GUITexture>().Single().color.a.ToString("0.00", CultureInfo.InvariantCulture); }

    [Fact]
    public void SplashFadesInAndOutThenTheUsernameScreenFollows()
    {
        Play.Load(0);
        // At 2.9 s the splash is almost opaque (0.95). At 3.8 s it has faded to 0.43 but is still
        // the splash scene, and by 4.1 s the login scene has loaded.
        Play.Do("wait 2.9");
        Assert.Equal("0.95", Alpha());
        Play.Do("wait 0.9");
        Assert.Equal("splash", Engine.SceneName);
        Assert.Equal("0.43", Alpha());
        Play.Do("wait 0.3");
        Assert.Equal("login", Engine.SceneName);
    }

    [Fact]
    public void UsernameIsKeptAndTheMenuFollows()
    {
        Play.Load(1);
        Play.Do("type usernamebox Ann", "press o");
        Assert.Equal("menu", Engine.SceneName);
        Assert.Equal("Ann", PlayerPrefs.GetString("saveplayername"));
    }

    [Fact]
    public void EmptyUsernameIsRefused()
    {
        // Clears any name an earlier test saved (the keep-username test stores "Ann"), so pressing
        // o has an empty username to refuse.
        PlayerPrefs.SetString("saveplayername", "");
        Play.Load(1);
        Play.Do("press o");
        Assert.Equal("login", Engine.SceneName);
        Assert.Contains("Please fill in a username.", Play.Screen);
    }

    [Fact]
    public void MenuOffersTheGameAndScoresThenGoesToControls()
    {
        Play.Load(2);
        // The menu items stay hidden until y is pressed.
        Assert.DoesNotContain("10 frame game", Play.Screen);
        Play.Do("press y");
        Assert.Contains("10 frame game", Play.Screen);
        Assert.Contains("Exchange scores", Play.Screen);
        // Load clears Engine.Sounds, so this click can only come from the y press.
        Assert.Contains("click", Engine.Sounds);
        Play.Do("press o");
        Assert.Equal("controls", Engine.SceneName);
        // The menu leaves the scene to load after the controls screen in this static field, which
        // the controls scene reads later.
        Assert.Equal("game", controls.lvlToLoad);
    }

    [Fact]
    public void ExchangeScoresListsUploadedScoresHighestFirstAndClose()
    {
        Play.WithServer(() =>
        {
            // The name ends in '#', so the list that comes back ends in an empty entry.
            Assert.Equal("success!", Play.Post(upload, "0+Ann#+X+3+21+21+1/2/2027"));
            Assert.Equal("success!", Play.Post(upload, "0+Bo+4+5+9+90+2/2/2027"));
            Play.Load(2);
            Play.Do("press y", "press u", "wait 0.1");
            // Screen joins the drawn labels with " | ", so this string is the draw order: the
            // title, then each entry's name, date and score with 90 ahead of 21, then the Close
            // button. The wait lets the download finish.
            Assert.Contains("Highscores - On exchange.scores.example | Bo | 2/2/2027 | 90 | Ann | 1/2/2027 | 21 | Close", Play.Screen);
            Play.Do("press a");
            Assert.DoesNotContain("Highscores", Play.Screen);
            Assert.Contains("10 frame game", Play.Screen);
        });
    }

    [Fact]
    public void ControlsIgnoreOForFiveSecondsThenContinueStartsTheGame()
    {
        // Set here so the test does not rely on the menu test having run first.
        controls.lvlToLoad = "game";
        Play.Load(3);
        // At 4.9 s the o press is ignored. After 0.2 s more (5.1 s in all) Continue appears and o
        // is accepted.
        Play.Do("wait 4.9", "press o");
        Assert.Equal("controls", Engine.SceneName);
        Assert.DoesNotContain("Continue", Play.Screen);
        Play.Do("wait 0.2");
        Assert.Contains("Continue", Play.Screen);
        Play.Do("press o");
        Assert.Equal("game", Engine.SceneName);
    }

    [Fact]
    public void ControllerCheckShowsTheLastButtonPressed()
    {
        Play.Load(3);
        Play.Do("wait 0.1");
        Assert.Contains("Press an ouya button to checkup the controller inputs !", Play.Screen);
        // O is still held when the right trigger goes down, but the label names RT, the last
        // button pressed.
        Play.Do("hold o", "press righttrigger", "release o");
        Assert.Contains("ouya RT is pressed", Play.Screen);
        Play.Do("press u");
        Assert.Contains("ouya U button is pressed", Play.Screen);
    }

    [Fact]
    public void DpadChangesTheBallAndOGoesToTheLane()
    {
        Play.Load(4);
        Play.Do("wait 3.1");
        Assert.Contains("Choose your ball... | [ouya_dpadl] | [ball1]", Play.Screen);
        // Left from ball1 wraps round to ball3. Two presses right then go ball3 to ball1 to ball2.
        Play.Do("press dpadl");
        Assert.Equal("ball3", Play.Game.bowlBall.renderer.material.mainTexture.name);
        Play.Do("press dpadr", "press dpadr");
        Assert.Equal("ball2", Play.Game.bowlBall.renderer.material.mainTexture.name);
        Play.Do("press o");
        // O moves the main camera to the lane camera's x.
        Assert.Equal(Play.Game.gameCam.position.x, Play.Game.mainCam.transform.position.x);
        Assert.Contains("Set speed", Play.Screen);
    }

    [Fact]
    public void ThrownBallRollsDownTheLaneTurnsWithTheStickAndComesBack()
    {
        Play.ToLane();
        Transform ball = Play.Game.bowlBall.transform;
        // Y sets the speed and o throws. Holding the stick at 1 for half a second steers the
        // rolling ball past x 4 and below z 0.
        Play.Do("press y", "press o", "hold leftstickx 1", "wait 0.5", "release leftstickx");
        Assert.True(ball.position.x > 4);
        Assert.True(ball.position.z < 0);
        Play.Throw();
        // A puts the ball back at its start, (0, 0.11, 0.1), and makes it kinematic again. This is
        // exact field-by-field equality.
        Play.Do("press a", "wait 0.1");
        Assert.Equal(new Vector3(0, 0.11f, 0.1f), ball.position);
        Assert.True(ball.rigidbody.isKinematic);
    }

    [Fact]
    public void ThrowKnocksDownThePinsInTheBallsPathAndShowsTheScore()
    {
        Play.ToLane();
        // Holding the left trigger for 0.23 s moves the ball's z from its start of 0.1 to 0.25,
        // checked to three decimals.
        Play.Do("hold lefttrigger", "wait 0.23", "release lefttrigger");
        Assert.Equal(0.25f, Play.Game.bowlBall.transform.position.z, 3);
        Play.Do("press y");
        Assert.Contains("Take a shot", Play.Screen);
        Play.Do("press o", "wait 2");
        Assert.Equal(new[] { "crash" }, Engine.Sounds);
        Play.Throw();
        Assert.Equal("5", Play.Cells(1));
        Assert.Contains("Back to game", Play.Screen);
        Play.Do("press a", "wait 0.1");
        // After a, a standing pin is drawn by its name and a knocked pin as "down".
        Assert.Contains("[pin7] | [down] | [pin9] | [pin10] | [down] | [down] | [pin6] | [down] | [pin3] | [down]", Play.Screen);
    }

    [Fact]
    public void FrameShowsBothThrowsAndItsTotalAndKnockedPinsStayDownUntilTheNextFrame()
    {
        Play.ToLane();
        Play.Throw();
        Play.Do("press a");
        Play.Throw();
        // A plain Throw fells six pins. Each frame takes three cells (first throw, second throw,
        // frame total), so the fourth cell is the next frame's empty first cell, which gives the
        // trailing space.
        Assert.Equal("6 0 6 ", Play.Cells(4));
        Play.Do("press a", "wait 0.1");
        Assert.Contains("[pin7] | [pin8] | [pin9] | [pin10] | [pin4] | [pin5] | [pin6] | [pin2] | [pin3] | [pin1]", Play.Screen);
    }

    [Fact]
    public void SpareShowsSlashAndTheNextThrowIsAddedToItsFrame()
    {
        Play.ToLane();
        Play.Throw();
        Play.Do("press a");
        // Marking pins 4, 6, 7 and 10 adds four pins to the six the ball reaches, so the second
        // throw completes a spare: 6 + 4 = 10.
        Play.Throw(4, 6, 7, 10);
        Assert.Equal("6 / 10", Play.Cells(3));
        Assert.Equal("spareBG", Play.Game.goScores.renderer.material.mainTexture.name);
        Assert.False(Play.Game.scoresObj.activeSelf);
        Play.Do("wait 2");
        Assert.Equal("defaultBG", Play.Game.goScores.renderer.material.mainTexture.name);
        Play.Do("press a");
        Play.Throw();
        // The next throw's six pins are added to the spare frame: 10 + 6 = 16.
        Assert.Equal("6 / 16 6", Play.Cells(4));
    }

    [Fact]
    public void StrikeShowsXWithItsBackgroundAndEndsTheFrame()
    {
        Play.ToLane();
        // Six reached pins plus the four marked ones make ten on the first ball, which is a
        // strike, and the frame's second cell stays empty.
        Play.Throw(4, 6, 7, 10);
        Assert.Equal("X", Play.Cells(1));
        Assert.Equal("strikeBG", Play.Game.goScores.renderer.material.mainTexture.name);
        Play.Do("wait 2");
        Assert.Equal("defaultBG", Play.Game.goScores.renderer.material.mainTexture.name);
        Assert.True(Play.Game.scoresObj.activeSelf);
        Play.Do("press a");
        Play.Throw();
        Play.Do("press a");
        Play.Throw(4, 6, 7, 10);
        // Frame 1 keeps 10 and frame 2 shows the spare at 10 so far.
        Assert.Equal("X  10 6 / 10", Play.Cells(6));
        // Frames 3 to 10 are eight strikes in a row.
        for (int frame = 3; frame <= 10; frame++)
        {
            Play.Do("press a");
            Play.Throw(4, 6, 7, 10);
        }
        Assert.Contains("Play again", Play.Screen);
        // Frame 2 becomes 20 (its spare plus the next strike's 10) and each strike frame stays 10.
        // So the total in cell 30 is 10 + 20 + 8 × 10 = 110.
        Assert.Equal("X  10 6 / 20 X  10 110", Play.Cells(9) + " " + Play.Game.scores[30].text);
    }

    [Fact]
    public void SpeedCanBeSetAndUnsetAndNoThrowWithoutIt()
    {
        Play.ToLane();
        Play.Do("press y");
        Assert.Contains("Take a shot | [ouya_o] | Unset sp.", Play.Screen);
        // Pressing y again after 1.1 s unsets the speed. An o press then throws nothing, so the
        // ball stays kinematic and the throw count stays 0.
        Play.Do("wait 1.1", "press y");
        Assert.DoesNotContain("Take a shot", Play.Screen);
        Assert.Contains("Set speed", Play.Screen);
        Play.Do("press o", "wait 1");
        Assert.True(Play.Game.bowlBall.rigidbody.isKinematic);
        Assert.Contains("!DEBUG!-throws: 0", Play.Screen);
    }

    [Fact]
    public void AfterTheLastThrowUSendsTheScore()
    {
        Play.WholeGame();
        // Ten frames of 6, 0, 6 fill cells 0 to 29, and cell 30 holds the game total, 10 × 6 = 60.
        Assert.Equal("6 0 6 6 0 6 6 0 6 6 0 6 6 0 6 6 0 6 6 0 6 6 0 6 6 0 6 6 0 6 60", Play.Cells(31));
        Assert.Contains("[ouya_u] | Upload score", Play.Screen);
        Play.WithServer(() =>
        {
            PlayerPrefs.SetInt("isLoggedIn", 1);
            Play.Do("press u", "wait 0.1");
            Assert.Contains("Uploaded your score to Exchange!", Play.Screen);
            Assert.StartsWith("60|", Play.Post("http://exchange.scores.example/ignl/bowling/downloadten.php", ""));
        });
    }

    [Fact]
    public void AfterTheLastThrowAPlaysAgain()
    {
        Play.WholeGame();
        Assert.Contains("Play again", Play.Screen);
        Play.Do("press a", "wait 3.1");
        // Trim is needed because the empty cells still join with spaces.
        Assert.Equal("", Play.Cells(31).Trim());
        Assert.Contains("Choose your ball...", Play.Screen);
    }

    [Fact]
    public void UploadNeedsALoginAndAServer()
    {
        Play.WholeGame();
        PlayerPrefs.SetInt("isLoggedIn", 0);
        // Logged out, u only asks for a login. Logged in but with no server running, the upload
        // shows ERROR!, and so does the menu's download.
        Play.Do("press u", "wait 0.1");
        Assert.Contains("Please login to upload your score", Play.Screen);
        PlayerPrefs.SetInt("isLoggedIn", 1);
        Play.Do("press u", "wait 0.1");
        Assert.Contains("ERROR!", Play.Screen);
        Play.Load(2);
        Play.Do("press y", "press u", "wait 0.1");
        Assert.Contains("There was an error while downloading", Play.Screen);
    }

    [Fact]
    public void QuittingSendsTheMinutesPlayed()
    {
        Play.ToLane();
        // ToLane waits 3.1 s and this waits 2.9 s, so 6 s have passed, which is reported as 0.1
        // minutes.
        Play.Do("wait 2.9");
        var printed = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(printed);
        // The finally restores the console even if Quit or the server throws, so later tests do
        // not write into this StringWriter.
        try { Play.WithServer(Engine.Quit); }
        finally { Console.SetOut(console); }
        Assert.Matches(@"/tlmtx/uploadGameTime\.php 0\+BOWLING\+OUYA\+0\.1\d* MIN\+", printed.ToString());
    }

    [Fact]
    public void LaneBoardsAreCombinedIntoOneMeshAndHidden()
    {
        Play.Load(4);
        Play.Do("wait 0.1");
        PerformanceCombine lane = Engine.Active<PerformanceCombine>().Single();
        Vector3[] vertices = lane.GetComponent<MeshFilter>().mesh.vertices;
        Assert.Equal(12, vertices.Length);
        // The combined mesh holds a vertex at z 0.1 − 0.35 − 0.175 = −0.425, and only one
        // MeshFilter stays active.
        Assert.Contains(new Vector3(0, 0, 0.1f - 0.35f - 0.175f), vertices);
        Assert.Single(Engine.Active<MeshFilter>());
    }
}
