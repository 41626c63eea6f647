using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NUnit.Framework;

namespace TelbeRia.Tests
{
    [TestFixture, RequiresSTA]
    public class setMasterTests
    {
        const int Offset = 2265820;
        string gameDirectory;
        setMaster form;

        [SetUp]
        public void PointAtEmptyGameFolder()
        {
            gameDirectory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(gameDirectory);
            Globals.CONFIGURATION_gameDirectory = gameDirectory;
        }

        [TearDown]
        public void CloseAndRemove()
        {
            if (form != null) form.Dispose();
            Directory.Delete(gameDirectory, true);
        }

        byte[] WriteExe(string name)
        {
            var data = Enumerable.Range(0, Offset + 80).Select(i => (byte)(i * 7 + 1)).ToArray();
            File.WriteAllBytes(Path.Combine(gameDirectory, name), data);
            return data;
        }

        void Touch(params string[] names)
        {
            foreach (string name in names) File.WriteAllText(Path.Combine(gameDirectory, name), "x");
        }

        ComboBox Exe { get { return Ui.Find<ComboBox>(form, "cbSetMasterExe"); } }
        ComboBox Master { get { return Ui.Find<ComboBox>(form, "txtBoxSetMasterNew"); } }

        [Test]
        public void ListsTheGameExesAndPreselectsQuake3OverEf2()
        {
            Touch("ef2.exe", "quake3.exe", "unins000.exe", "readme.txt");
            form = Ui.Show(new setMaster());
            CollectionAssert.AreEquivalent(new[] { "ef2.exe", "quake3.exe" }, Exe.Items);
            Assert.AreEqual("quake3.exe", Exe.SelectedItem);
            form.Dispose();

            File.Delete(Path.Combine(gameDirectory, "quake3.exe"));
            form = Ui.Show(new setMaster());
            CollectionAssert.AreEqual(new[] { "ef2.exe" }, Exe.Items);
            Assert.AreEqual("ef2.exe", Exe.SelectedItem);
        }

        [Test]
        public void ModifyWritesTheNameAndATerminatorAtTheOffset()
        {
            byte[] before = WriteExe("ef2.exe");
            form = Ui.Show(new setMaster());
            Master.Text = "master.test.example";
            Assert.AreEqual("", Ui.ClickAndCloseMessageBox(form, "setMasterReplace"));

            byte[] after = File.ReadAllBytes(Path.Combine(gameDirectory, "ef2.exe"));
            byte[] expected = (byte[])before.Clone();
            System.Text.Encoding.ASCII.GetBytes("master.test.example\0").CopyTo(expected, Offset);
            CollectionAssert.AreEqual(expected, after);
            Assert.AreEqual("Set: 'master.test.example'", Ui.Find<Label>(form, "labalSetMasterNewMasterInfo").Text);
            Assert.IsTrue(Ui.Find<GroupBox>(form, "groupBoxSetMasterDone").Visible);
            Assert.AreEqual("Modify EXE now", Ui.Find<Button>(form, "setMasterReplace").Text);
        }

        [Test]
        public void ModifyRefusesMoreThan24CharsAnExeTooSmallForTheOffsetAndAnExeNotInTheFolder()
        {
            byte[] before = WriteExe("ef2.exe");
            form = Ui.Show(new setMaster());
            Master.Text = new string('a', 25);
            Assert.AreEqual("To long", Ui.ClickAndCloseMessageBox(form, "setMasterReplace"));
            CollectionAssert.AreEqual(before, File.ReadAllBytes(Path.Combine(gameDirectory, "ef2.exe")));
            Assert.AreEqual("Modify EXE now", Ui.Find<Button>(form, "setMasterReplace").Text);

            Master.Text = "master.test.example";
            Touch("launcher.exe");
            Exe.Text = "launcher.exe";
            Assert.AreEqual("Too small", Ui.ClickAndCloseMessageBox(form, "setMasterReplace"));
            Assert.AreEqual("x", File.ReadAllText(Path.Combine(gameDirectory, "launcher.exe")));
            Assert.AreEqual("Modify EXE now", Ui.Find<Button>(form, "setMasterReplace").Text);

            Exe.Text = "missing.exe";
            Assert.AreEqual("Not found", Ui.ClickAndCloseMessageBox(form, "setMasterReplace"));
            CollectionAssert.AreEqual(before, File.ReadAllBytes(Path.Combine(gameDirectory, "ef2.exe")));
        }

        [Test]
        public void ResetPutsTheOriginalMasterBack()
        {
            form = Ui.Show(new setMaster());
            Master.Text = "master.test.example";
            Ui.Find<Button>(form, "setMasterResetNew").PerformClick();
            Assert.AreEqual("ef2master.activision.com", Master.Text);
        }

        [Test]
        public void HexHelpersConvertBothWays()
        {
            form = new setMaster();
            Assert.AreEqual("4142", form.ASCIITOHex("AB"));
            Assert.AreEqual("AB", form.HEX2ASCII("4142"));
        }

        [Test]
        public void ReplaceInFileRewritesByRegularExpression()
        {
            string path = Path.Combine(gameDirectory, "autoexec.cfg");
            File.WriteAllText(path, "seta sv_master1 \"old.host\"\nseta name player\n");
            setMaster.ReplaceInFile(path, "sv_master1 \"[^\"]*\"", "sv_master1 \"new.host\"");
            Assert.AreEqual("seta sv_master1 \"new.host\"\nseta name player\n", File.ReadAllText(path));
        }
    }
}
