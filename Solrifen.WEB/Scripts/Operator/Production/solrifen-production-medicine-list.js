// Order form: the product picker (GetMedicineListAjax); a click on a row fills GTIN, name and shelf life.
solrifenTable("medicine-table", productionBase + "GetMedicineListAjax", {
    row: function (c, tr) {
        tr.addEventListener("click", function () {
            productionForm.elements.product_gtin.value = c[0];
            productionForm.elements.product_name.value = c[1];
            productionForm.elements.product_shelf_life.value = c[2];
        });
        return [solrifenEsc(c[0]), solrifenEsc(c[1]), c[2]];
    }
});
