/*
 * Checks the running site over HTTP through Site: pages need a login, bad or empty credentials are
 * refused, and a logged-in operator gets the dashboard, its JSON lists, the profile and the batch
 * list. Each test opens its own Site and so has its own cookies.
 */
using Xunit;

namespace Web.Tests
{
    public class SiteTests
    {
        [Fact]
        public void PageWithoutLoginLeadsToLogin()
        {
            using (var site = new Site(false))
            {
                // Without the login cookie a protected page answers 302 to the login page.
                Site.Assert302(site.Send("/Operator/Dashboard/Index"), "/Login/Index");
                Assert.Contains("name=\"Password\"", site.Page("/Login/Index"));
            }
        }

        [Theory]
        [InlineData(Site.User, "wrong", "validation-summary-errors")]
        [InlineData("nobody", Site.Password, "validation-summary-errors")]
        [InlineData("", Site.Password, "field-validation-error")]
        [InlineData(Site.User, "", "field-validation-error")]
        public void WrongOrEmptyLoginIsRefused(string user, string password, string error)
        {
            using (var site = new Site(false))
            {
                var res = site.LogIn(user, password);
                // A refused login re-renders the form with 200 instead of redirecting, and sets no
                // cookie, as the dashboard redirect below shows.
                Assert.Equal(System.Net.HttpStatusCode.OK, res.StatusCode);
                Assert.Contains(error, res.Content.ReadAsStringAsync().Result);
                Site.Assert302(site.Send("/Operator/Dashboard/Index"), "/Login/Index");
            }
        }

        [Fact]
        public void OperatorReachesDashboardAndLogsOut()
        {
            using (var site = new Site())
            {
                var page = site.Page("/Operator/Dashboard/Index");
                Assert.Contains("GetEventListAjax", page);
                Assert.Contains("ПроСалекс", page);
                // Logout redirects to the root and ends the session, so the dashboard sends the
                // client back to login.
                Site.Assert302(site.Send("/Login/Logout"), "/");
                Site.Assert302(site.Send("/Operator/Dashboard/Index"), "/Login/Index");
            }
        }

        [Fact]
        public void DashboardListsAnswer()
        {
            using (var site = new Site())
            {
                // draw is echoed as sent, 7 here.
                Assert.Equal(7, (int)site.Json("/Operator/Dashboard/GetEventListAjax?draw=7")["draw"]);
                // The first cell of the first equipment row must read Equipment.
                Assert.Equal("Equipment", (string)site.Json("/Operator/Dashboard/GetEquipmentListAjax?draw=1")["data"][0][0]);
                Assert.NotNull(site.Json("/Operator/Dashboard/GetActiveTasksListAjax?draw=1")["data"]);
                // period=0 must give 24 chart labels.
                Assert.Equal(24, ((Newtonsoft.Json.Linq.JArray)site.Json("/Operator/Dashboard/GetStatisticsAjax?period=0")["labels"]).Count);
            }
        }

        [Fact]
        public void ProfileShowsUser()
        {
            using (var site = new Site())
            {
                var page = site.Page("/Operator/Users/UserProfile");
                Assert.Contains("value=\"operator\"", page);
                Assert.Contains("Петров", page);
            }
        }

        [Fact]
        public void BatchListAnswers()
        {
            using (var site = new Site())
            {
                // Products/Batch redirects to /Operator/Batch.
                Site.Assert302(site.Send("/Operator/Products/Batch"), "/Operator/Batch");
                Assert.Contains("batch-table", site.Page("/Operator/Batch"));
                var list = site.Json("/Operator/Batch/GetListAjax?draw=2&start=0&length=10");
                Assert.Equal(2, (int)list["draw"]);
                Assert.NotNull(list["data"]);
            }
        }
    }
}
