// Order form: the ERP (1C) orders picker (GetOrdersAjax); a click on an order takes its first cell as the order
// name and marks the order as loaded from the ERP.
document.getElementById("orders-load").addEventListener("click", function () {
    solrifenAjax("GET", productionBase + "GetOrdersAjax", { draw: 1, start: 0, length: 100 }, function (r) {
        var rows = (r && r.data) || [], t = document.getElementById("orders-table");
        document.getElementById("orders-message").textContent = rows.length ? "" : "Заказов нет";
        t.innerHTML = "";
        rows.forEach(function (c) {
            var tr = t.insertRow();
            c.forEach(function (v) { tr.insertCell().textContent = v; });
            tr.addEventListener("click", function () {
                productionForm.elements.order_name.value = c[0];
                productionForm.elements.from_erp.value = "true";
            });
        });
    });
});
