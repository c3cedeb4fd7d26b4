/*
 * Tests LoginPageModel and MainPageModel against Fake proxies of IUserData, ICredentialsService
 * and IIncidentData. Their Handlers map a method name to a reply, and their Calls record each
 * call's name and arguments. A FormsHost per test instance collects toasts, navigation and stored
 * settings, so assertions read what the page models did from those records. The cases are the
 * login refusing empty input locally, showing a server refusal, storing a successful session and
 * navigating, and the map joining and leaving an incident.
 */
using System.Linq;
using System.Threading.Tasks;
using Common.Mobile.Core;
using Common.Mobile.Core.Enums;
using Common.Mobile.Core.Interfaces;
using Prirotix.Mobile.Core.Dto;
using Prirotix.Mobile.Core.Interfaces.Services;
using Prirotix.Mobile.Core.Models;
using Prirotix.Mobile.Core.Services;
using Prirotix.Mobile.Core.Services.DataManagement;
using Prirotix.Mobile.Forms.PageModels.Login;
using Prirotix.Mobile.Forms.PageModels.Main;
using Xunit;

namespace TalroNor.Mobile.Tests
{
    // 015: the Prirotix login and the incident map's respond and leave.
    [Collection(FormsCollection.Name)]
    public class PrirotixFormsTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets fresh fakes and host. The
        /// collection attribute keeps these tests from running in parallel with the other classes
        /// in that collection.
        /// </summary>
        readonly FormsHost _host = new FormsHost();
        readonly Fake<IUserData> _userData = Fake<IUserData>.Create();
        readonly Fake<ICredentialsService> _credentials = Fake<ICredentialsService>.Create();
        readonly Fake<IIncidentData> _incidentData = Fake<IIncidentData>.Create();

        /// <summary>
        /// Each row leaves one field empty or whitespace-only, with null in the last, so the button
        /// stays disabled.
        /// </summary>
        [Theory]
        [InlineData("", "secret")]
        [InlineData("officer", "")]
        [InlineData("  ", null)]
        public async Task LoginRefusesEmptyCredentialsWithoutAskingTheServer(string username, string password)
        {
            var model = new LoginPageModel(_userData.Proxy, _credentials.Proxy, Fake<ICacheManager>.Create().Proxy) { Username = username, Password = password };

            Assert.False(model.IsLoginButtonEnabled);
            // The command is run directly although the button is disabled, to show the model
            // refuses by itself: an error toast, and no Login call or navigation.
            await model.ExecuteLoginCommand();

            Assert.DoesNotContain(_userData.Calls, c => c.Name == "Login");
            Assert.Contains(_host.Toasts.Calls, c => c.Name == "SendToast" && (ToastNotificationType)c.Args[0] == ToastNotificationType.Error);
            Assert.DoesNotContain(_host.Navigation.Calls, c => c.Name == "GoToPrirotixDashboard");
        }

        [Fact]
        public async Task LoginShowsTheServersRefusalAndStoresNothing()
        {
            // The Login handler returns a failed response, and its Message must become the toast
            // text, the third SendToast argument.
            _userData.Handlers["Login"] = args => Task.FromResult(new Response<AuthenticateResponse> { Success = false, Message = "Invalid username or password" });
            var model = new LoginPageModel(_userData.Proxy, _credentials.Proxy, Fake<ICacheManager>.Create().Proxy) { Username = "officer", Password = "wrong" };

            await model.ExecuteLoginCommand();

            Assert.Contains(_host.Toasts.Calls, c => c.Name == "SendToast" && (string)c.Args[2] == "Invalid username or password");
            Assert.DoesNotContain(_userData.Calls, c => c.Name == "ProcessPrirotixLoginResponse");
            Assert.DoesNotContain(_credentials.Calls, c => c.Name == "SavePrirotixCredentialsAsync");
        }

        [Fact]
        public async Task LoginStoresTheSessionCredentialsAndUsernameThenOpensTheMap()
        {
            var response = new Response<AuthenticateResponse> { Success = true, Data = new AuthenticateResponse() };
            _userData.Handlers["Login"] = args => Task.FromResult(response);
            // Spaces around the username show trimming: Login, the credential store and the
            // remembered name all get it without them. The value given to Init is passed on as the
            // first argument of the dashboard navigation.
            var model = new LoginPageModel(_userData.Proxy, _credentials.Proxy, Fake<ICacheManager>.Create().Proxy) { Username = " officer ", Password = "secret", RememberUsername = true };
            model.Init("push data");

            await model.ExecuteLoginCommand();

            Assert.Equal(new object[] { "officer", "secret" }, _userData.Calls.Single(c => c.Name == "Login").Args);
            Assert.Same(response, _userData.Calls.Single(c => c.Name == "ProcessPrirotixLoginResponse").Args[0]);
            Assert.Equal(new object[] { "officer", "secret" }, _credentials.Calls.Single(c => c.Name == "SavePrirotixCredentialsAsync").Args);
            // RememberUsername being true writes the trimmed name under StoredPrirotixUsername in
            // the host's settings.
            Assert.Equal("officer", _host.Settings.Values["StoredPrirotixUsername"]);
            Assert.Equal("push data", _host.Navigation.Calls.Single(c => c.Name == "GoToPrirotixDashboard").Args[0]);
        }

        [Fact]
        public async Task RespondingJoinsTheIncidentAndLeavingDropsIt()
        {
            var settings = new PrirotixUserSettings { Name = "Officer", CallSign = "A1" };
            var incidents = new IncidentList { Incidents = new[] { new Incident { Id = "7", Name = "Fire", Latitiude = "39.1", Longitude = "-98.2" } } };
            // One settings object is shared by both handlers: UpdateUserDataToSqlite copies the
            // incident and status from the User it is given, so later GetUserSettingsFromSqlite
            // reads see the change.
            _userData.Handlers["GetUserSettingsFromSqlite"] = args => settings;
            _userData.Handlers["UpdateUserDataToSqlite"] = args =>
            {
                var user = (User)args[0];
                settings.IncidentId = user.IncidentId;
                settings.Status = user.Status;
                return true;
            };
            _incidentData.Handlers["GetAllIncidents"] = args => Task.FromResult(new Response<IncidentList> { Success = true, Data = incidents });
            _incidentData.Handlers["CurrentIncidentUpdate"] = args => Task.FromResult(new Response<object> { Success = true });
            _incidentData.Handlers["StatusUpdate"] = args => Task.FromResult(new Response<object> { Success = true });
            var model = new MainPageModel(_incidentData.Proxy, _userData.Proxy, new GpsListenerManager());
            // Init loads the list through GetAllIncidents while the settings have no IncidentId,
            // and the no-incident panel shows.
            await model.Init();
            Assert.True(model.IsNoIncidentVisible);

            // The command runs asynchronously, so the test polls until CurrentIncident is set and
            // does not await it.
            model.RespondingButtonCommand.Execute(model.Incidents.Single());
            await WaitFor(() => model.CurrentIncident != null);

            Assert.Equal("7", _incidentData.Calls.Single(c => c.Name == "CurrentIncidentUpdate").Args[0]);
            // Responding sends the incident id to CurrentIncidentUpdate, and a responding status
            // for the same id to StatusUpdate.
            Assert.Equal(new object[] { "7", "responding" }, _incidentData.Calls.Single(c => c.Name == "StatusUpdate").Args);
            Assert.True(model.CurrentIncident.IsResponding);
            Assert.False(model.IsNoIncidentVisible);

            // Leaving writes a null IncidentId back through UpdateUserDataToSqlite, which the
            // shared settings object records.
            model.LeaveIncidentCommand.Execute(null);
            await WaitFor(() => model.CurrentIncident == null);
            Assert.Null(settings.IncidentId);
            Assert.True(model.IsNoIncidentVisible);
        }

        /// <summary>
        /// Polls every 10 ms up to 100 times, about one second, then asserts once more, so a
        /// condition that never became true fails the test.
        /// </summary>
        static async Task WaitFor(System.Func<bool> condition)
        {
            for (var i = 0; i < 100 && !condition(); i++)
            {
                await Task.Delay(10);
            }

            Assert.True(condition());
        }
    }
}
