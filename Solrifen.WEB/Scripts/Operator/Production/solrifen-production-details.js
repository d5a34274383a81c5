// Order form (Production/Create, Production/Edit): the chosen article's data fields and aggregation levels, and
// "save and start" (SaveAndStartAjax with the form's fields; on success the order's page opens).
var productionBase = document.getElementById("production").getAttribute("data-base");
var productionForm = document.getElementById("production-form");

function productionShowArticle() {
    var article = productionForm.elements.article.value, el = document.getElementById("article-details");
    if (article) productionArticle(productionBase, productionForm.elements.equipment_id.value, article, el);
    else el.innerHTML = "";
}
productionForm.elements.article.addEventListener("change", productionShowArticle);
productionShowArticle();

document.getElementById("save-and-start").addEventListener("click", function () {
    var p = {};
    [].forEach.call(productionForm.elements, function (e) {
        if (e.name && (e.type != "checkbox" || e.checked)) p[e.name] = [].concat(p[e.name] || [], e.value);
    });
    productionCommand(productionBase, "SaveAndStartAjax", p, function (r) {
        if (r && r.result) location.href = productionBase + "View/" + r.data[5];
    });
});
