/*
 * Drives the bulk validation window through its named controls, checking the result box, the
 * combined list file and the per-file reports. xUnit builds a new instance per test, so each test
 * gets its own temp folder holding schema.xsd and a freshly shown form. Dispose closes the form
 * and removes the folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using goAMLXValidator;
using Xunit;

namespace SchemaValidatorWithPreview.Tests
{
    public class BulkValidateTests : IDisposable
    {
        readonly string dir = TestFiles.NewFolder();
        readonly FormBulkValidate form = new FormBulkValidate();

        public BulkValidateTests()
        {
            // Shown so its button can be clicked, since PerformClick does nothing on a control
            // that cannot be selected.
            form.Show();
        }

        public void Dispose()
        {
            form.Close();
            Directory.Delete(dir, true);
        }

        /// <summary>Types the paths, clicks "Validate Folder" and closes its message box.</summary>
        string ValidateFolder(string folder = null)
        {
            TestFiles.Get<TextBox>(form, "txtschema").Text = Path.Combine(dir, "schema.xsd");
            TestFiles.Get<TextBox>(form, "txtXML").Text = folder ?? dir;
            // The click runs synchronously, so anything modal it opens would block the test. Timer
            // ticks are handled on the UI thread by that modal loop, and each tick closes every
            // other open form.
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                // Copied to a list first, because closing a form changes Application.OpenForms
                // while it is being enumerated.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList())
                    box.Close();
            };
            timer.Start();
            TestFiles.Get<Button>(form, "cbBulkValidate").PerformClick();
            timer.Dispose();
            return TestFiles.Get<TextBox>(form, "txtResult").Text;
        }

        string Report(string name)
        {
            return File.ReadAllText(Path.Combine(dir, name));
        }

        [Fact]
        public void ValidatesTheFolderAndItsSubfolders()
        {
            TestFiles.Write(dir, "good.xml", TestFiles.Good);
            TestFiles.Write(dir, "bad.XML", TestFiles.Bad);
            TestFiles.Write(dir, "empty.xml", "");
            TestFiles.Write(dir, "broken.xml", TestFiles.Broken);
            TestFiles.Write(dir, "sub/subbad.xml", TestFiles.OneError);
            TestFiles.Write(dir, "sub/deeper/deepbad.xml", TestFiles.Bad);

            string[] listed = ValidateFolder().Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            // Files one folder down are expected to be validated and files two folders down not,
            // and an upper-case .XML extension still counts.
            string[] expected = { "bad.XML", "empty.xml", "broken.xml", "sub/subbad.xml" };
            Assert.Equal("Following files are invalid : ", listed[0]);
            // Both sides are sorted because the order in which files are listed is not part of the
            // expectation.
            Assert.Equal(expected.Select(n => Path.Combine(dir, n)).OrderBy(n => n), listed.Skip(1).OrderBy(n => n));
            Assert.Equal(listed.Skip(1), Report("AllInvalidFiles.txt").Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries));

            Assert.StartsWith("Error #:1 Line Number: 2 Description: ", Report("bad_invalid.txt"));
            Assert.Contains("Error #:2 Line Number: 3 Description: ", Report("bad_invalid.txt"));
            Assert.Equal("Invalid XML: Not Well Formed", Report("empty_invalid.txt"));
            Assert.StartsWith("Unhandled: ", Report("broken_invalid.txt"));
            Assert.StartsWith("Error #:1 Line Number: 2 Description: ", Report("sub/subbad_invalid.txt"));
            Assert.False(File.Exists(Path.Combine(dir, "good_invalid.txt")));
            Assert.False(File.Exists(Path.Combine(dir, "sub/deeper/deepbad_invalid.txt")));
        }

        [Fact]
        public void ListsWarningsSkipsOtherFilesAndListsOnlyItsOwnRun()
        {
            TestFiles.Write(dir, "bad.xml", TestFiles.Bad);
            TestFiles.Write(dir, "other.xml", TestFiles.Undeclared);
            TestFiles.Write(dir, "notes.txt", TestFiles.Bad);
            Assert.Contains(Path.Combine(dir, "bad.xml"), ValidateFolder());
            Assert.StartsWith("Error #:1 Line Number: 1 Description: ", Report("other_invalid.txt"));
            Assert.False(File.Exists(Path.Combine(dir, "notes_invalid.txt")));

            File.Delete(Path.Combine(dir, "bad.xml"));
            // The second run's list must not carry over names from the first run.
            Assert.DoesNotContain("bad.xml", ValidateFolder());
        }

        [Fact]
        public void ReportsAMissingSchemaOrFolderAndCanRunAgain()
        {
            TestFiles.Write(dir, "good.xml", TestFiles.Good);
            File.Delete(Path.Combine(dir, "schema.xsd"));
            // With the schema gone, every file is expected to be listed, and its report holds the
            // exception message.
            Assert.Contains(Path.Combine(dir, "good.xml"), ValidateFolder());
            Assert.StartsWith("Unhandled: ", Report("good_invalid.txt"));

            ValidateFolder(Path.Combine(dir, "missing"));
            // After a run on a folder that does not exist, the button must be enabled again and
            // the cursor back to the arrow.
            Assert.True(TestFiles.Get<Button>(form, "cbBulkValidate").Enabled);
            Assert.Equal(Cursors.Arrow, form.Cursor);
        }

        [Fact]
        public void ChangingEitherPathClearsTheResult()
        {
            TextBox txtResult = TestFiles.Get<TextBox>(form, "txtResult");
            ValidateFolder();
            TestFiles.Get<TextBox>(form, "txtXML").Text = "other";
            Assert.Equal("", txtResult.Text);
            ValidateFolder();
            TestFiles.Get<TextBox>(form, "txtschema").Text = "other.xsd";
            Assert.Equal("", txtResult.Text);
        }
    }
}
