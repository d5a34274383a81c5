/*
 * Serves the operator area's product section: Index renders its own view, and each other action is
 * a fixed redirect to the Index action of a like-named controller in the operator area, so these
 * pages are reached from one entry point.
 */
using System.Web.Mvc;

namespace Solrifen.WEB.Demo.Areas.Operator.Controllers
{
    /// <summary>
    /// Only users in the operator role reach any of these actions.
    /// </summary>
    [Authorize(Roles = WebConstants.OperatorRole)]
    public class ProductsController : Controller
    {
        public ActionResult Index()
        {
            return View();
        }
		public ActionResult Batch()
		{
            return RedirectToAction("Index", "Batch", new {area = WebConstants.OperatorArea});
        }
        public ActionResult Sn()
        {
            return RedirectToAction("Index", "Sn", new { area = WebConstants.OperatorArea });
        }

        public ActionResult Wrapper()
        {
            return RedirectToAction("Index", "Wrapper", new { area = WebConstants.OperatorArea });
        }

        public ActionResult Case()
        {
            return RedirectToAction("Index", "Case", new { area = WebConstants.OperatorArea });
        }

        public ActionResult Pallet()
        {
            return RedirectToAction("Index", "Pallet", new { area = WebConstants.OperatorArea });
        }
    }
}
