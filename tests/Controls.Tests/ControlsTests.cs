/*
 * Checks that StatusControl's text box shows the messages of whichever Log is set as LogHandler,
 * with errors and warnings carrying their prefixes, and that a Log replaced by another no longer
 * reaches the box.
 */
using System.Linq;
using System.Windows.Forms;
using CS_Common_Controls;
using CS_Tools;
using Xunit;

namespace Controls.Tests
{
    public class ControlsTests
    {
        [Fact]
        public void StatusControlShowsTheMessagesOfTheLogItIsBoundTo()
        {
            var status = new StatusControl();
            RichTextBox box = status.Controls.OfType<RichTextBox>().Single();
            Log first = new Log("First"), second = new Log("Second");
            status.LogHandler = first;
            first.Console("first console");
            first.Error("first error");
            // After this switch the first log is detached, which the final DoesNotContain on
            // "after switch" checks.
            status.LogHandler = second;
            first.Console("after switch");
            second.Warning("second warning");
            Assert.Contains("first console", box.Text);
            Assert.Contains("ERROR!!! first error", box.Text);
            Assert.Contains("WARN*** second warning", box.Text);
            Assert.DoesNotContain("after switch", box.Text);
        }
    }
}
