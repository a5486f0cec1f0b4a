using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1f;
        Host.Start();
    }

    static string Play(params string[] commands)
    {
        var output = new StringWriter();
        Console.SetOut(output);
        Array.ForEach(commands, Host.Command);
        return output.ToString();
    }

    static bool Shown(string name) => GameObject.Find(name) != null;
    static Text Words(string name) => GameObject.Find(name).GetComponent<Text>();

    [Fact]
    public void ChoosingEnglishShowsTheButtonsInEnglish()
    {
        Assert.Contains("sound: click", Play("button Portada SelectLanguage EN"));
        Assert.Equal(("Play", 41, "Quit"), (Words("Jugar").text, Words("Jugar").resizeTextMaxSize, Words("Salir").text));
        Assert.False(Shown("Banderas"));
    }
}
