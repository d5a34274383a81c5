// solrifenLinkedTables(element, url): loads the linked objects of a card from its LoadLinkedTablesAjax action
// (rows [table, info, url] under "tables", "Tables" or "Data") into element as a list of links.
// Needs solrifen-common.js.
function solrifenLinkedTables(el, url) {
    solrifenAjax("GET", url, null, function (r) {
        el.innerHTML = (r.tables || r.Tables || r.Data || []).map(function (c) {
            return "<li>" + solrifenEsc(c[0]) + ": " + solrifenLink(c[2], c[1]) + "</li>";
        }).join("");
    });
}
