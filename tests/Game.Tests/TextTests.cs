/*
 * Checks text lookup by system language, including what happens when a language entry or a text id
 * is missing, and the line breaking of TextManager.WordWrap. The language test changes the global
 * system language and sets it back to English in a finally block, so later tests see the default.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Job 15: texts by language, and TextManager's word wrap.</summary>
    public class TextTests
    {
        [Fact]
        public void TextsFollowTheSystemLanguageAndFallBackToEnglish()
        {
            Host.StartGame();
            try
            {
                Application.systemLanguage = SystemLanguage.Spanish;
                Assert.Equal("Nivel", TextManager.GetTranslatedText("Level"));
                Application.systemLanguage = SystemLanguage.Catalan;
                Assert.Equal("CA", LocationManager.GetLang());
                GameObject text = new GameObject("Text");
                text.AddComponent<TextMesh>();
                UITranslatedTextDisplay display = text.AddComponent<UITranslatedTextDisplay>();
                display.TextId = "MessageLevel3";
                // The text "Toca el botó Curar" is 18 letters long. Adding the next word would
                // pass 20, so the line breaks there.
                display.numberOfLetters = 20;
                // One frame lets the display write its translated, wrapped text into the TextMesh.
                EngineHost.RunFrame(Host.Frame);
                Assert.Equal("Toca el botó Curar\nper recuperar vida", text.GetComponent<TextMesh>().text);
                Talvovik.EntitySystem.IEntity level = Talvovik.EntitySystem.EntitySystem.FindEntity("Texts").FindChild("Level");
                level.Deatach(level.FindChild("CA"));
                // When Catalan is selected and its entry is removed, the lookup returns an empty
                // string instead of the English text. French, by contrast, gets English.
                Assert.Equal(string.Empty, TextManager.GetTranslatedText("Level"));
                Application.systemLanguage = SystemLanguage.French;
                Assert.Equal("Level", TextManager.GetTranslatedText("Level"));
                Assert.Equal(string.Empty, TextManager.GetTranslatedText("NoSuchText"));
            }
            finally
            {
                Application.systemLanguage = SystemLanguage.English;
            }
            // The texture lookup for this path returns null under the test host.
            Assert.Null(TextureManager.GetTexture("MainScreen/Scenario/mainbg"));
        }

        [Fact]
        public void WordWrapBreaksAtTheLastSpaceBeforeTheWidthAndKeepsLongWordsWhole()
        {
            // "one two three" is 13 characters, more than 9, so the text breaks at the last space,
            // after "two".
            Assert.Equal("one two\nthree", TextManager.WordWrap("one two three", 9));
            Assert.Equal("short", TextManager.WordWrap("short", 9));
            // The word has no space to break at, so it stays whole even though it is longer than
            // 5.
            Assert.Equal("unbreakableword", TextManager.WordWrap("unbreakableword", 5));
            // With a width of 8, "aaa bbb" is 7 characters; adding " ccc" would make 11, so each
            // pair of words gets its own line.
            Assert.Equal("aaa bbb\nccc ddd\neee", TextManager.WordWrap("aaa bbb ccc ddd eee", 8));
        }
    }
}
