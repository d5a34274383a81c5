// Case card: the packs directly inside (GetIternalItemsListAjax rows [date, batch, serial, status, GTIN, id]).
var caseSns = document.getElementById("case-sns");
solrifenTable(caseSns, caseSns.getAttribute("data-url"), { row: function (c) {
    return [c[0], solrifenEsc(c[1]), solrifenLink(caseSns.getAttribute("data-view") + "/" + c[5], c[2]), solrifenEsc(c[3]), solrifenEsc(c[4])];
} });
