// Order form: the equipment picker (GetEquipmentListAjax); a click on a row chooses the line and loads its articles
// (GetArticleListAjax) into the article list. A refused post sends the list back empty: it is loaded again for the
// chosen line, with the posted article (data-value) chosen.
function productionLoadArticles(equipmentId, selected) {
    solrifenAjax("GET", productionBase + "GetArticleListAjax", { equipment_id: equipmentId }, function (r) {
        productionForm.elements.article.innerHTML = '<option value=""></option>' + (r || []).map(function (a) {
            return "<option>" + solrifenEsc(a) + "</option>";
        }).join("");
        productionForm.elements.article.value = selected || "";
        productionShowArticle();
    });
}
solrifenTable("equipment-table", productionBase + "GetEquipmentListAjax", {
    row: function (c, tr) {
        tr.addEventListener("click", function () {
            productionForm.elements.equipment_id.value = c[4];
            productionForm.elements.equipment_name.value = c[0];
            productionLoadArticles(c[4]);
        });
        return [solrifenEsc(c[0]), solrifenSpan(c[3], c[1])];
    }
});
if (productionForm.elements.equipment_id.value && productionForm.elements.article.options.length < 2)
    productionLoadArticles(productionForm.elements.equipment_id.value, productionForm.elements.article.getAttribute("data-value"));
