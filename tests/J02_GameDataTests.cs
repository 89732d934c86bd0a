/*
 * Checks that GameData holds the loaded tables and that the text components pick up their content
 * after one frame. TextControl takes its text from GameTextList by the object's name, and the
 * TextMeshPro label gets "Alert".
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J02_GameDataTests : GameTest
{
    [Fact]
    public void J02_GameDataLoadsTheBundleAndTextsFollowTheirKeys()
    {
        // Stage keys must run from 1 to the count with no gaps.
        Assert.Equal(Enumerable.Range(1, GameData.StagesDictionary.Count), GameData.StagesDictionary.Keys.OrderBy(k => k));
        Assert.NotEmpty(GameData.MenuIngredientDictionary);
        Assert.NotEmpty(GameData.IngredientDictionary);
        Assert.NotEmpty(GameData.MiniGameDictionary);

        var label = Make("TM_OK");
        var text = label.AddComponent<Text>();
        label.AddComponent<TextControl>();
        var pro = Add<TextMeshProUGUI>("TM_Alert");
        Add<TextManager>("TextManager");
        Host.Frame();

        Assert.Equal(GameData.GameTextList["TM_OK"].Text, text.text);
        Assert.Equal("Alert", pro.text);
    }
}
