/*
 * Supplies the shared test data and control lookup, and drives the single-file validation window
 * and the processing message through named controls. The tests check the result text, the preview
 * and which forms remain open. Each test gets its own temp folder holding the schema. Tests across
 * the assembly run one at a time, since they share Application.OpenForms and the processing
 * message, and parallel runs would see each other's forms.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using goAMLRep;
using goAMLXValidator;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SchemaValidatorWithPreview.Tests
{
    /// <summary>Test data, written to a new folder for each test, and access to a form's controls.</summary>
    public static class TestFiles
    {
        public const string Schema =
            "<xs:schema xmlns:xs=\"http://www.w3.org/2001/XMLSchema\"><xs:element name=\"report\"><xs:complexType><xs:sequence>" +
            "<xs:element name=\"rentity_id\" type=\"xs:int\"/><xs:element name=\"amount\" type=\"xs:decimal\"/>" +
            "</xs:sequence></xs:complexType></xs:element></xs:schema>";
        public const string Good = "<report><rentity_id>1</rentity_id><amount>2.5</amount></report>";
        public const string Bad = "<report>\n<rentity_id>x</rentity_id>\n<amount>y</amount>\n</report>";
        public const string OneError = "<report>\n<rentity_id>x</rentity_id><amount>1</amount></report>";
        /// <summary>
        /// Unclosed, so the reader throws rather than reporting a validation error.
        /// </summary>
        public const string Broken = "<report><rentity_id>1";
        public const string Undeclared = "<other xmlns=\"urn:other\"/>";

        public static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "schema.xsd"), Schema);
            return dir;
        }

        public static string Write(string dir, string name, string text)
        {
            string path = Path.Combine(dir, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        public static T Get<T>(Form form, string name) where T : Control
        {
            // Searches nested controls too; Single fails the test if the name matches no control
            // or several.
            return (T)form.Controls.Find(name, true).Single();
        }
    }

    public class Form1Tests : IDisposable
    {
        readonly string dir = TestFiles.NewFolder();
        readonly Form1 form = new Form1();

        public Form1Tests()
        {
            form.Show();
            // Set once for all tests, so a test that changes it must set it back before validating
            // again.
            TestFiles.Get<TextBox>(form, "txtschema").Text = Path.Combine(dir, "schema.xsd");
        }

        public void Dispose()
        {
            form.Close();
            Directory.Delete(dir, true);
        }

        string Validate(string xmlPath)
        {
            TestFiles.Get<TextBox>(form, "txtXML").Text = xmlPath;
            TestFiles.Get<Button>(form, "btnValidate").PerformClick();
            // Every branch of the click sets the result box, so this text comes from this run
            // alone.
            return TestFiles.Get<TextBox>(form, "txtResult").Text;
        }

        [Fact]
        public void ValidatesOneFileAndPreviewsIt()
        {
            Assert.Equal("valid", Validate(TestFiles.Write(dir, "good.xml", TestFiles.Good)));
            Assert.Equal(TestFiles.Good, TestFiles.Get<TextBox>(form, "txtPreview").Text);

            // AppendLine ends each entry with Environment.NewLine, so splitting on it gives one
            // line per error.
            string[] lines = Validate(TestFiles.Write(dir, "bad.xml", TestFiles.Bad)).Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(2, lines.Length);
            Assert.StartsWith("Error #:1 Line Number: 2 Description: ", lines[0]);
            Assert.StartsWith("Error #:2 Line Number: 3 Description: ", lines[1]);
            Assert.Equal(TestFiles.Bad, TestFiles.Get<TextBox>(form, "txtPreview").Text);
        }

        [Fact]
        public void NumbersFromOneEachTimeAndListsWarningsLikeErrors()
        {
            string bad = TestFiles.Write(dir, "bad.xml", TestFiles.Bad);
            Validate(bad);
            // A second run on the same file still yields only #1 and #2, since the count is not
            // kept between clicks.
            Assert.DoesNotContain("Error #:3", Validate(bad));
            Assert.StartsWith("Error #:1 Line Number: 1 Description: ", Validate(TestFiles.Write(dir, "other.xml", TestFiles.Undeclared)));
        }

        [Fact]
        public void ReportsFailuresAndStaysUsable()
        {
            Assert.Equal("Invalid XML: Not Well Formed", Validate(TestFiles.Write(dir, "empty.xml", "")));
            Assert.StartsWith("Unhandled: ", Validate(TestFiles.Write(dir, "broken.xml", TestFiles.Broken)));
            TestFiles.Get<TextBox>(form, "txtschema").Text = "";
            // An empty schema path ends in the catch, and the processing message must still be
            // gone afterwards.
            Assert.StartsWith("Unhandled: ", Validate(TestFiles.Write(dir, "good.xml", TestFiles.Good)));
            Assert.Equal(new Form[] { form }, Application.OpenForms.Cast<Form>());
            TestFiles.Get<TextBox>(form, "txtschema").Text = Path.Combine(dir, "schema.xsd");
            Assert.Equal("valid", Validate(Path.Combine(dir, "good.xml")));
        }

        [Fact]
        public void ChangingEitherPathClearsTheResult()
        {
            TextBox txtResult = TestFiles.Get<TextBox>(form, "txtResult");
            Validate(TestFiles.Write(dir, "good.xml", TestFiles.Good));
            TestFiles.Get<TextBox>(form, "txtXML").Text = "other.xml";
            Assert.Equal("", txtResult.Text);
            Validate(Path.Combine(dir, "good.xml"));
            TestFiles.Get<TextBox>(form, "txtschema").Text = "other.xsd";
            Assert.Equal("", txtResult.Text);
        }

        [Fact]
        public void ProcessingMessageShowsAndHides()
        {
            WaitProcessingDialog.ShowProcessingMessage();
            Form shown = Application.OpenForms.Cast<Form>().Single(f => f != form);
            Assert.True(shown.Visible);
            Assert.Equal("Processing . . . . . Please Wait.", shown.Controls[0].Text);
            // A second show with a message replaces the text while only one processing form stays
            // open.
            WaitProcessingDialog.ShowProcessingMessage("Still working");
            Assert.Equal("Still working", Application.OpenForms.Cast<Form>().Single(f => f != form).Controls[0].Text);
            WaitProcessingDialog.HideProcessingMessage();
            Assert.Equal(new[] { form }, Application.OpenForms.Cast<Form>());
            // A hide with nothing shown must not throw.
            WaitProcessingDialog.HideProcessingMessage();
        }
    }
}
