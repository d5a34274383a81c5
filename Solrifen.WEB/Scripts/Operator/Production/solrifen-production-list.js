// Orders list (Production/Index): the orders table with its filters and sorting, the command and delete buttons
// of each row, and a refresh of the shown rows' status, progress and batch every 3 seconds (NeedReloadAjax).
(function () {
    var table = document.getElementById("production-table"), base = table.getAttribute("data-base");
    var list = solrifenTable(table, base + "GetListAjax", {
        filters: "production-filters",
        row: function (c, tr) {
            tr.setAttribute("data-id", c[0]);
            return [solrifenLink(base + "View/" + c[0], c[0]), c[1], solrifenEsc(c[2]), solrifenEsc(c[3]), c[4],
                solrifenLink(base.replace("Production/", "Equipment/View/") + c[6], c[5]), (c[11] || 0) + "%", solrifenEsc(c[7]),
                solrifenSpan(c[10], c[8]), productionButtons(c[0]) + " " + solrifenLink(base + "Edit/" + c[0], "Изменить") +
                ' <button type="button" data-delete="' + c[0] + '">Удалить</button>'];
        }
    });
    productionOnCommands(table, base, list.reload);
    table.addEventListener("click", function (e) {
        var id = e.target.getAttribute("data-delete");
        if (id) solrifenDelete(base + "Delete", id, list.reload);
    });
    setInterval(function () {
        var ids = [].map.call(table.querySelectorAll("tr[data-id]"), function (tr) { return tr.getAttribute("data-id"); });
        if (ids.length) solrifenAjax("GET", base + "NeedReloadAjax", { ids: ids }, function (r) {
            r.data.forEach(function (d) {
                var tr = table.querySelector('tr[data-id="' + d[5] + '"]');
                tr.cells[6].textContent = (d[3] || 0) + "%";
                tr.cells[7].textContent = d[4] || "";
                tr.cells[8].innerHTML = solrifenSpan(d[2], d[0]);
            });
        });
    }, 3000);
})();
