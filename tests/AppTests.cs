using Autodesk.Revit.UI;
using Xunit;

namespace Zenvavan.TalvaVel.Application
{
    /// <summary>
    /// The application the add-in forwards to: this test assembly, beside the add-in.
    /// </summary>
    public class App
    {
        public static UIControlledApplication Received;

        public Result OnStartup(UIControlledApplication a)
        {
            Received = a;
            return Result.Succeeded;
        }
    }

    public class AppTests
    {
        [Fact]
        public void OnStartupForwardsToTheApplication()
        {
            var a = new UIControlledApplication();
            Assert.Equal(Result.Succeeded, new Zenvavan.TalvaVel.App().OnStartup(a));
            Assert.Same(a, App.Received);
        }
    }
}
