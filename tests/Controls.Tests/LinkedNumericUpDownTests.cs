/*
 * Exercises LinkedNumericUpDown on two boxes kept in order 1 apart. A user change pushes the
 * neighbour along, a change that cannot fit inside the maximum is clamped or undone, and changes
 * made between BeginInternalSet and EndInternalSet move no neighbour and raise no ValueChanged.
 */
using System.Windows.Forms;
using CS_Common_Controls;
using Xunit;

namespace Controls.Tests
{
    public class LinkedNumericUpDownTests
    {
        // Index 0 is the top of the stack: a critical limit above a warning limit, 1 apart.
        static LinkedNumericUpDown NewPair(out NumericUpDown critical, out NumericUpDown warning, decimal max = 100)
        {
            critical = new NumericUpDown();
            warning = new NumericUpDown();
            var linked = new LinkedNumericUpDown();
            linked.Add(critical, 1, 1, 10, max, 0, 1, 0);
            linked.Add(warning, 1, 1, 5, max, 0, 1, 0);
            linked.Initialize();
            return linked;
        }

        [Fact]
        public void MovingOneValuePushesItsNeighbourToKeepTheOrder()
        {
            int changes = 0;
            var linked = NewPair(out NumericUpDown critical, out NumericUpDown warning);
            linked.ValueChanged += () => changes++;
            // Warning at 20 passes critical's 10, so critical is pushed to 21 to stay 1 above;
            // critical set to 3 then drops warning from 20 to 2.
            warning.Value = 20;
            Assert.Equal(21, critical.Value);
            critical.Value = 3;
            Assert.Equal(2, warning.Value);
            Assert.True(changes > 0);
        }

        [Fact]
        public void AChangeThatCannotFitIsClampedOrUndone()
        {
            var linked = NewPair(out NumericUpDown critical, out NumericUpDown warning, 30);
            warning.Value = 30;     // critical can only reach 30, so warning backs off to 29
            Assert.Equal(30, critical.Value);
            Assert.Equal(29, warning.Value);
            critical.Value = 0;     // warning cannot go below 0, so critical stays at 1
            Assert.Equal(1, critical.Value);
            Assert.Equal(0, warning.Value);
        }

        [Fact]
        public void InternalSetsMoveNoNeighbourAndRaiseNoEvent()
        {
            int changes = 0;
            var linked = NewPair(out NumericUpDown critical, out NumericUpDown warning);
            linked.ValueChanged += () => changes++;
            // Here the first Begin and the first End give true, and a repeated Begin or End gives
            // false.
            Assert.True(linked.BeginInternalSet());
            Assert.False(linked.BeginInternalSet());
            warning.Value = 50;
            Assert.True(linked.EndInternalSet());
            Assert.False(linked.EndInternalSet());
            // Critical keeps its start of 10 although warning now sits at 50, above it.
            Assert.Equal(10, critical.Value);
            Assert.Equal(0, changes);
        }
    }
}
