/*
 * Lets a logged-in operator view and resubmit their profile. One AutoMapper instance, built per
 * controller, converts between the user DTO and the profile view model both ways. GET loads the
 * current user's record and shows it with the password blanked. POST maps the form, replaces the
 * current user and redirects to the operator dashboard. Both actions first run CheckUser and
 * CheckLicense and turn exceptions into model errors.
 */
using AutoMapper;
using Solrifen.BLL.DTO;
using Solrifen.BLL.Interfaces;
using Solrifen.WEB.Demo.Models;
using Solrifen.WEB.Demo.Services;
using Solrifen.WEB.Demo.Util;
using System;
using System.Data.Entity.Validation;
using System.Web.Mvc;

namespace Solrifen.WEB.Demo.Areas.Operator.Controllers {
    [Authorize(Roles = WebConstants.OperatorRole)]
    public class ProfileController : BasicController {
        private IMapper mapper = null;
        
        public ProfileController(IUserService s) {
            var mc = new MapperConfiguration(cfg => {
                cfg.CreateMap<UserDTO, ProfileViewModel>().ReverseMap();
            });
            // Throws at construction if any profile view model member has no mapping, rather than
            // failing later inside an action.
            mc.AssertConfigurationIsValid();

            mapper = mc.CreateMapper();
        }

        public ActionResult Index() {
            ActionResult result = null;

            // When CheckUser returns false, the action returns whatever CheckUser wrote to result;
            // that value also stands if no user record is found or an exception is caught.
            if (CheckUser(out result, HttpNotFound())) {
                CheckLicense();

                UserDTO user = CurrentUser;
                if (user != null) {
                    try {
                        UserDTO usr = GetUserByID(user.user_id);
                        if (usr != null) {
                            var view_model = mapper.Map<UserDTO, ProfileViewModel>(usr);
                            // Blanked so the form never carries the stored password back to the
                            // browser.
                            view_model.password = "";
                            result = View(view_model);
                        }
                    } catch (DbEntityValidationException exc) {
                        ModelState.AddModelError("", ValidationExceptionParser.Parse(exc));
                    } catch (Exception exc) {
                        ModelState.AddModelError("", exc.Message);
                    }
                }
            }

            return result;
        }

        [HttpPost]
        public ActionResult Index(ProfileViewModel m) {
            ActionResult result = null;

            if (CheckUser(out result, View(m))) {
                CheckLicense();

                if (ModelState.IsValid) {
                    try {
                        UserDTO auth_user = mapper.Map<ProfileViewModel, UserDTO>(m);

                        auth_user = user;
                        if (auth_user != null) {
                            CurrentUser = auth_user;

                            result = RedirectToAction("Index", "Dashboard", new { area = WebConstants.OperatorArea });
                        }
                    } catch (DbEntityValidationException exc) {
                        ModelState.AddModelError("", ValidationExceptionParser.Parse(exc));
                    } catch (Exception exc) {
                        ModelState.AddModelError("", exc.Message);
                    }
                }
            }

            return result;
        }
    }
}
