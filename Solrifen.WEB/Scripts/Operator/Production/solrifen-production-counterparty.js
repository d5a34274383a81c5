// Order form: the counterparty picker (GetCounterpartyListAjax with its filters); a click on a row fills the
// customer fields.
solrifenTable("counterparty-table", productionBase + "GetCounterpartyListAjax", {
    filters: "counterparty-filters",
    row: function (c, tr) {
        var f = productionForm.elements;
        tr.addEventListener("click", function () {
            f.customer_name.value = c.name; f.customer_address.value = c.address; f.customer_inn.value = c.inn;
            f.customer_identifier.value = c.identifier; f.customer_kpp.value = c.kpp;
        });
        return [c.name, c.address, c.inn, c.identifier, c.kpp].map(solrifenEsc);
    }
});
