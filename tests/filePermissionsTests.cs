using System;
using System.Configuration;
using System.Linq;
using System.Windows.Forms;
using NUnit.Framework;

namespace TelbeRia.Tests
{
    [TestFixture, RequiresSTA]
    public class filePermissionsTests
    {
        const string DefaultNoDeleteStart = "*.dat\n*.cfg\n*.exe\ncgamex86.dll\n";
        filePermissions form;

        /// <summary>The program's user settings, as filePermissions reads and saves them.</summary>
        static ApplicationSettingsBase Stored
        {
            get { return (ApplicationSettingsBase)typeof(filePermissions).Assembly.GetType("TelbeRia.Properties.Settings").GetProperty("Default").GetValue(null, null); }
        }

        static void Store(string noDelete, string noDownload)
        {
            Stored["filePermissions_noDelete"] = noDelete;
            Stored["filePermissions_noDownload"] = noDownload;
            Stored.Save();
        }

        RichTextBox NoDelete { get { return Ui.Find<RichTextBox>(form, "richTextBoxNoDelete"); } }
        RichTextBox NoDownload { get { return Ui.Find<RichTextBox>(form, "richTextBoxNoDownload"); } }

        [TearDown]
        public void Close()
        {
            form.Dispose();
        }

        /// <summary>
        /// Clicks the buttons, checks their grey state, and waits for the timers to restore them.
        /// </summary>
        void Press(string busyText, params string[] names)
        {
            Button[] buttons = names.Select(name => Ui.Find<Button>(form, name)).ToArray();
            string[] texts = buttons.Select(button => button.Text).ToArray();
            foreach (Button button in buttons)
            {
                button.PerformClick();
            }
            foreach (int wait in new[] { 0, 2700 })
            {
                Ui.Pump(wait);
                Assert.IsTrue(buttons.All(button => button.Text == busyText && !button.Enabled));
            }
            Ui.Pump(500);
            CollectionAssert.AreEqual(texts, buttons.Select(button => button.Text));
            Assert.IsTrue(buttons.All(button => button.Enabled));
        }

        [Test]
        public void LoadsTheDefaultsWhenNothingIsStoredAndTheStoredListsOtherwise()
        {
            Store("", "");
            form = Ui.Show(new filePermissions());
            StringAssert.StartsWith(DefaultNoDeleteStart, NoDelete.Text);
            StringAssert.EndsWith("pak50.pk3", NoDelete.Text.TrimEnd());
            Assert.AreEqual("", NoDownload.Text);
            form.Dispose();

            Store("mine.pk3\n*.ini", "*.log");
            form = Ui.Show(new filePermissions());
            Assert.AreEqual("mine.pk3\n*.ini", NoDelete.Text);
            Assert.AreEqual("*.log", NoDownload.Text);
        }

        [Test]
        public void SaveStoresEachListForTheNextWindow()
        {
            Store("", "");
            form = Ui.Show(new filePermissions());
            NoDelete.Text = "keep.pk3";
            NoDownload.Text = "*.log\nbig.pk3";
            Press("Saved !", "btnSaveNoDelete", "btnSaveNoDownload");
            form.Dispose();

            Stored.Reload();
            form = Ui.Show(new filePermissions());
            Assert.AreEqual("keep.pk3", NoDelete.Text);
            Assert.AreEqual("*.log\nbig.pk3", NoDownload.Text);
        }

        [Test]
        public void CopyPutsEachListOnTheClipboard()
        {
            Store("keep.pk3", "*.log");
            form = Ui.Show(new filePermissions());
            Press("Copied !", "btnCopyNoDelete");
            Assert.AreEqual("keep.pk3", Clipboard.GetText());
            Press("Copied !", "btnCopyNoDownload");
            Assert.AreEqual("*.log", Clipboard.GetText());
        }

        [Test]
        public void ResetRestoresTheDefaultsInTheBoxesAndStoresNothing()
        {
            Store("keep.pk3", "*.log");
            form = Ui.Show(new filePermissions());
            Press("Reset !", "btnResetNoDelete", "btnResetNoDownload");
            StringAssert.StartsWith(DefaultNoDeleteStart, NoDelete.Text);
            Assert.AreEqual("", NoDownload.Text);

            Stored.Reload();
            Assert.AreEqual("keep.pk3", Stored["filePermissions_noDelete"]);
            Assert.AreEqual("*.log", Stored["filePermissions_noDownload"]);
        }
    }
}
