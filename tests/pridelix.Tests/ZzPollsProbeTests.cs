using System.Threading.Tasks;
using pridelix.ViewModels.Dashboard;
using Xunit;
using Xunit.Abstractions;
namespace pridelix.Tests
{
    public class ZzPollsProbeTests
    {
        readonly ITestOutputHelper _out;
        public ZzPollsProbeTests(ITestOutputHelper o) => _out = o;
        [Fact]
        public async Task Probe()
        {
            using var host = AppHost.Start();
            var polls = ((DashboardViewModel)host.ShownViewModel).PollsViewModel;
            int loads = 0;
            polls.PropertyChanged += (s, e) => { if (e.PropertyName == "IsLoading" && polls.IsLoading) loads++; };
            await Task.Delay(1500);
            _out.WriteLine("loads after start: " + loads + " thread ctx: " + (System.Threading.SynchronizationContext.Current?.GetType().Name ?? "none"));
            Assert.Fail("loads=" + loads);
        }
    }
}
