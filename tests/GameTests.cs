/*
 * Drives the game through Host commands and checks the console output, the scene and the object
 * states. The constructor resets the static state that outlives a test (prefs, time scale, score),
 * then restarts at Portada. Play captures all console output written while its commands run, so
 * sounds, scene loads and quit can be asserted as text. Timings in the tests count the frames that
 * each click or button adds on top of the waits.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1f;
        PendantManager.puntos = 0;
        Host.Start();
    }

    static string Play(params string[] commands)
    {
        var output = new StringWriter();
        // Console output is redirected for every call, so each result holds only that call's text.
        Console.SetOut(output);
        Array.ForEach(commands, Host.Command);
        return output.ToString();
    }

    static bool Shown(string name) => GameObject.Find(name) != null;
    /// <summary>
    /// True only when exactly the first shown gears are visible and the rest hidden.
    /// </summary>
    static bool Gears(int shown) => Enumerable.Range(1, 5).All(i => Shown("Engranaje" + i) == i <= shown);
    /// <summary>
    /// For clickables this is HighLine, the first child the host gives them.
    /// </summary>
    static GameObject First(string name) => GameObject.Find(name).transform.children[0].gameObject;
    static string Scene => SceneManager.GetActiveScene().name;
    static Text Words(string name) => GameObject.Find(name).GetComponent<Text>();

    [Fact]
    public void ChoosingEnglishShowsTheButtonsInEnglish()
    {
        Assert.Contains("sound: click", Play("button Portada SelectLanguage EN"));
        Assert.Equal(("Play", 41, "Quit"), (Words("Jugar").text, Words("Jugar").resizeTextMaxSize, Words("Salir").text));
        Assert.False(Shown("Banderas"));
    }

    [Fact]
    public void SpanishKeepsTheTextsFullSize()
    {
        Play("button Portada SelectLanguage ES");
        Assert.Equal(("Jugar", 60), (Words("Jugar").text, Words("Jugar").resizeTextMaxSize));
    }

    [Fact]
    public void JugarFadesThenOpensTheShop()
    {
        // The button frame plus 23 frames (0.48 s) still shows the fade in Portada. Two more
        // frames, at 0.52 s, reach Shop.
        Assert.Contains("sound: click", Play("button Portada Jugar", "wait 0.46"));
        Assert.True(Shown("Negro") && Scene == "Portada");
        Play("wait 0.04");
        Assert.Equal("Shop", Scene);
    }

    [Fact]
    public void SalirQuits()
    {
        Assert.EndsWith("quit" + Environment.NewLine, Play("button Portada Salir"));
        Assert.True(Player.quit);
    }

    [Fact]
    public void TheBookOpensItsPageAndTheCustomerComes()
    {
        Play("load Shop");
        var exclamacion = GameObject.Find("Exclamacion");
        // The click takes three frames, so this is 0.64 s in all.
        Assert.Contains("sound: papel", Play("click Book", "wait 0.58"));
        Assert.True(First("Book").activeSelf && exclamacion.activeSelf && Shown("Negro") && !Shown("Pagina"));
        Play("wait 0.1");
        Assert.False(exclamacion.activeSelf || Shown("Book"));
        Assert.True(Shown("Pagina") && Shown("Cliente"));
        Play("wait 0.4");
        Assert.False(Shown("Negro"));
    }

    [Fact]
    public void TheCashRegisterRings()
    {
        Assert.Contains("sound: caja", Play("load Shop", "click CajaRegistradora"));
        Assert.True(First("CajaRegistradora").activeSelf);
    }

    [Fact]
    public void NothingInTheShopAnswersWhileClicksAreOff()
    {
        Play("load Shop");
        GameManager.canClick = false;
        // Empty output means no sound played while clicks were off.
        Assert.Equal("", Play("click Book", "click CajaRegistradora", "wait 1"));
        Assert.False(First("Book").activeSelf || First("CajaRegistradora").activeSelf || Shown("Pagina"));
        // children[1] is Graphics, which stays at y = 0.
        Assert.Equal(0, GameObject.Find("Book").transform.children[1].position.y);
    }

    [Fact]
    public void TheClockLeadsToTheWorkshopThenToTheCustomersLevel()
    {
        Assert.Contains("sound: reloj", Play("load Shop", "click Reloj", "wait 0.6"));
        Assert.Equal("Shop", Scene);
        // CurrentPlayer is unset, so the default customer 1 gives Reloj1.
        Play("wait 0.06", "click Reloj1(Clone)", "wait 0.7");
        Assert.Equal("Nivel01", Scene);
    }

    [Fact]
    public void TheWorkshopShowsTheCustomersClockAndAGearPerMendedClock()
    {
        Play("load WorkShop");
        Assert.Equal(1, GameManager.currentPlayer);
        Assert.True(Shown("Reloj1(Clone)") && Gears(0) && !Shown("LastReloj"));
        PlayerPrefs.SetInt("CurrentPlayer", 4);
        Play("load WorkShop");
        Assert.True(Shown("Reloj4(Clone)") && Gears(3) && !Shown("LastReloj"));
        // Player 6 is past the fifth customer: all five gears show, the last clock appears, and no
        // clock is placed in the Holder.
        PlayerPrefs.SetInt("CurrentPlayer", 6);
        Play("load WorkShop");
        Assert.True(Gears(5) && Shown("LastReloj"));
        Assert.Empty(GameObject.Find("Holder").transform.children);
    }

    [Fact]
    public void TheLastClockEndsInTheCredits()
    {
        PlayerPrefs.SetInt("CurrentPlayer", 6);
        Assert.Contains("sound: reloj", Play("load WorkShop", "click LastReloj", "wait 3.6"));
        Assert.True(Shown("AnimLastReloj"));
        Play("wait 0.1");
        Assert.Equal("Credits", Scene);
    }

    [Fact]
    public void TurningBothStringsWinsTheLevelAndStopsTheTurning()
    {
        Assert.Contains("sound: cadena", Play("load Nivel01", "click Button1"));
        Assert.True(First("Button1").activeSelf);
        Assert.DoesNotContain("Ganar", Play("wait 0.1"));
        Assert.Contains("sound: ganar", Play("click Button2"));
        Assert.Equal(1, PlayerPrefs.GetInt("Nivel01"));
        Assert.DoesNotContain("cadena", Play("click Button1", "wait 2.9"));
        // After the win, the rope is level at 0°, the pose in which its collider reaches both
        // ends.
        Assert.Equal(0, First("String1").transform.rotation.eulerAngles.z);
        Assert.Equal("Nivel01", Scene);
        Play("wait 0.1");
        Assert.Equal("SpeedUp01", Scene);
    }

    [Fact]
    public void OutOfTimeTheLevelStartsAgain()
    {
        Assert.Contains("sound: perder", Play("load Nivel02", "click Button1", "wait 6"));
        Assert.Contains("scene: Nivel02", Play("wait 0.5"));
        // After the reload, the rope is back at the 90° it is built with, and the level key stays
        // unset.
        Assert.Equal(90, First("String1").transform.rotation.eulerAngles.z);
        Assert.Equal(0, PlayerPrefs.GetInt("Nivel02"));
    }

    [Fact]
    public void TheCutSceneSetsTheNextCustomerAndHoldingSpeedsItUp()
    {
        // hold 1 keeps the mouse down for 50 frames.
        Play("load SpeedUp01", "hold 1");
        Assert.Equal((2, 2, "SpeedUp01"), (PlayerPrefs.GetInt("CurrentPlayer"), GameManager.currentPlayer, Scene));
        Play("wait 2.1");
        // Leaving the cutscene puts the time scale back to 1.
        Assert.Equal(("Shop", 1f), (Scene, Time.timeScale));
    }

    [Fact]
    public void TheTutorialSignGoesOnceTheFirstLevelIsDone()
    {
        Play("load Shop");
        Assert.True(Shown("Tutorial"));
        PlayerPrefs.SetInt("Nivel01", 1);
        Play("load Shop");
        Assert.False(Shown("Tutorial"));
    }

    [Fact]
    public void PendantsScoreOnlyTheOneToPress()
    {
        Play("load Pendulo", "click Grande");
        Assert.Equal(1, PendantManager.puntos);
        // Missing the target prints the penalty text.
        Assert.Contains("Quitar puntos -1", Play("click Pequeno", "click Fallo"));
        GameObject.Find("PendantManager").GetComponent<PendantManager>().pulsarGrande = false;
        Play("click Pequeno");
        Assert.Equal(0, PendantManager.puntos);
    }
}
