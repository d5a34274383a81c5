using System;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using Solrifen.BLL.DTO;
using Solrifen.WEB.Demo.Models;
using Solrifen.WEB.Demo.Services;

namespace Solrifen.WEB.Demo.Areas.Operator.Controllers
{
    /// <summary>
    /// Reached from the root (header links) and from the Operator area (BasicController.Exit), so the view is named
    /// by its path. The forms ticket carries the user's role for Application_PostAuthenticateRequest.
    /// </summary>
    public class LoginController : BasicController
    {
        private const string LoginView = "~/Areas/Operator/Views/Login/Index.cshtml";

        [HttpGet]
        public ActionResult Index()
        {
            return View(LoginView);
        }

        [HttpPost]
        [ValidateInput(false)]
        public ActionResult Index(LoginViewModel model)
        {
            if (ModelState.IsValid)
            {
                // An unknown login gives an empty user, whose login is null.
                UserDTO usr = GetUserByLogin(model.UserName);
                if (usr.login != null && usr.password == model.Password)
                {
                    CurrentUser = usr;
                    // Mono reads the forms settings (Timeout) only here.
                    FormsAuthentication.Initialize();
                    var ticket = new FormsAuthenticationTicket(1, usr.login, DateTime.Now, DateTime.Now.Add(FormsAuthentication.Timeout), model.RememberMe, usr.role_name);
                    Response.Cookies.Add(new HttpCookie(FormsAuthentication.FormsCookieName, FormsAuthentication.Encrypt(ticket)));
                    return RedirectToAction("Index", "Dashboard", new { area = WebConstants.OperatorArea });
                }
                ModelState.AddModelError("", "Неверный логин или пароль");
            }
            return View(LoginView, model);
        }

        public ActionResult Logout()
        {
            FormsAuthentication.SignOut();
            CurrentUser = null;
            return RedirectToAction("Index", "Login", new { area = "" });
        }
    }
}
