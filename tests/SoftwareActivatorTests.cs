/*
 * These tests run the SoftwareActivator entry point with command-line arguments and answer its
 * windows through Ui.Drive. The argument pair "activating ShotPutPro" opens ActivationForm and
 * "deactivating ShotPutPro" deactivates. Any other arguments give a critical error. The Serial
 * value in the registry and the Picture class, an activation image placed where Activation looks
 * for it, supply the state that activation and deactivation read and change.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using PriteNor;
using Xunit;

namespace Tests
{
    public class SoftwareActivatorTests
    {
        [Fact]
        public void ActivatingOpensDialogThatRefusesAnUnknownSerial()
        {
            // The first serial is one character shorter than the other two and leaves Activate
            // off. The second, though as long as the third, leaves Manual off. Only the third
            // enables Activate, and clicking it gives the single "no record" message.
            bool[] enabled = new bool[3];
            var messages = Ui.Drive(() => Ui.RunProgram("SoftwareActivator", "activating", "ShotPutPro"),
                () => SetSerial("ABCDEFGHIJKLMNOPS"),
                () => enabled[0] = Ui.Find<Button>(Ui.Open<ActivationForm>(), "buttonActivate").Enabled,
                () => SetSerial("ABCDEFGHIJKLMNOPQR"),
                () => enabled[1] = Ui.Find<Button>(Ui.Open<ActivationForm>(), "buttonManual").Enabled,
                () => SetSerial("ABCDEFGHIJKLMNOPSP"),
                () => enabled[2] = Ui.Find<Button>(Ui.Open<ActivationForm>(), "buttonActivate").Enabled,
                () => Ui.Click(Ui.Open<ActivationForm>(), "buttonActivate"),
                () => Ui.Click(Ui.Open<ActivationForm>(), "buttonClose"));
            Assert.Equal(new[] { false, false, true }, enabled);
            Assert.Contains("has no record of ShotPut Pro serial number ABCDEFGHIJKLMNOPSP", Assert.Single(messages));
        }

        static void SetSerial(string serial) => Ui.Find<TextBox>(Ui.Open<ActivationForm>(), "textBoxSerialNumber").Text = serial;

        [Theory]
        [InlineData("")]
        [InlineData("activating")]
        [InlineData("registering ShotPutPro")]
        [InlineData("activating OtherProduct")]
        public void OtherArgumentsShowCriticalError(string args)
        {
            // RemoveEmptyEntries makes "" an empty argument array, and turns "registering
            // ShotPutPro" into two arguments.
            var messages = Ui.Drive(() => Ui.RunProgram("SoftwareActivator", args.Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries)));
            Assert.Equal(new[] { "Critical Activation Error!" }, messages);
        }

        [Fact]
        public void ManualActivationRefusesAWrongCodeAndCancelBringsTheDialogBack()
        {
            string registry = ImagineApplications.RegistryLocation(ImagineApplication.SHOTPUT_PRO);
            // The Serial value is set to a known string so the test can show that a refused manual
            // code leaves it untouched.
            Registry.SetValue(registry, "Serial", "unchanged");
            var activation = new Activation(ImagineApplication.SHOTPUT_PRO);
            double opacity = 0;
            // The code is the expected activation with "1" put in front, so it is refused. Cancel
            // must bring ActivationForm back at full opacity with no visible ManualActivation, and
            // the captured sum is 1.0 only if both hold.
            var messages = Ui.Drive(() => Ui.RunProgram("SoftwareActivator", "activating", "ShotPutPro"),
                () => SetSerial("ABCDEFGHIJKLMNOPSP"),
                () => Ui.Click(Ui.Open<ActivationForm>(), "buttonManual"),
                () => Ui.Find<TextBox>(Ui.Open<ManualActivation>(), "textBoxActivationCode").Text = "1" + Activation.FindActivationFromMac(HardwareUtilities.FindMACAddress()),
                () => Ui.Click(Ui.Open<ManualActivation>(), "buttonActivate"),
                () => Ui.Click(Ui.Open<ManualActivation>(), "buttonCancel"),
                () => opacity = Ui.Open<ActivationForm>().Opacity + Application.OpenForms.OfType<ManualActivation>().Count(f => f.Visible),
                () => Ui.Click(Ui.Open<ActivationForm>(), "buttonClose"));
            Assert.Contains("not valid", Assert.Single(messages));
            Assert.Equal("unchanged", Registry.GetValue(registry, "Serial", null));
            Assert.Equal(1.0, opacity);
        }

        [Fact]
        public void DeactivatingWithTheBogusSerialGoesThroughTheManualForm()
        {
            string registry = ImagineApplications.RegistryLocation(ImagineApplication.SHOTPUT_PRO);
            Registry.SetValue(registry, "Serial", "unchanged");
            using (var picture = new Picture())
            {
                // Writing BogusNumber into the picture is what sends deactivation through
                // ManualDeactivationForm.
                Activation.WriteSerialNumberIntoPicture(picture.Path, picture.Activation.BogusNumber(), 0);
                string id = null;
                var messages = Ui.Drive(() => Ui.RunProgram("SoftwareActivator", "deactivating", "ShotPutPro"),
                    () => id = Ui.Find<TextBox>(Ui.Open<ManualDeactivationForm>(), "textBoxIdNumber").Text,
                    () => Assert.Contains("unable to deactivate", Ui.Find<RichTextBox>(Ui.Open<ManualDeactivationForm>(), "richTextBoxInstructions").Text),
                    () => Ui.Click(Ui.Open<ManualDeactivationForm>(), "buttonProceed"));
                Assert.Equal(new[] { "Successfull deactivation of: ShotPut Pro" }, messages);
                // The ID shown in the form is the MAC-derived activation string written in
                // reverse.
                Assert.Equal(Activation.FindActivationFromMac(HardwareUtilities.FindMACAddress()), new string(id.Reverse().ToArray()));
                Assert.Equal(picture.Activation.BogusNumber(), picture.Activation.HiddenSerialNumber());
                // After the manual deactivation, the registry's Serial value is the empty string.
                Assert.Equal("", Registry.GetValue(registry, "Serial", null));
            }
        }

        [Fact]
        public void DeactivatingAnyOtherSerialGoesOnlineAndClearsThePicture()
        {
            using (var picture = new Picture())
            {
                // The picture is left as copied, with no serial written into it, so no form opens
                // and the run ends with only its success message.
                var messages = Ui.Drive(() => Ui.RunProgram("SoftwareActivator", "deactivating", "ShotPutPro"));
                Assert.StartsWith("Successfull deactivation of ", Assert.Single(messages));
                Assert.Equal(picture.Activation.BogusNumber(), picture.Activation.HiddenSerialNumber());
            }
        }
    }

    /// <summary>
    /// The blank activation picture, put where Activation looks for it beside the running program, and
    /// removed again.
    /// </summary>
    sealed class Picture : IDisposable
    {
        /// <summary>
        /// The tests read BogusNumber and HiddenSerialNumber through this Activation, and use it to
        /// find where the image goes.
        /// </summary>
        public readonly Activation Activation = new Activation(ImagineApplication.SHOTPUT_PRO);
        public readonly string Path;

        public Picture()
        {
            Path = Activation.FindImagePath();
            // Overwriting replaces any copy left behind at that path.
            File.Copy("ImagineLogo.bmp", Path, true);
        }

        public void Dispose() => File.Delete(Path);
    }
}
