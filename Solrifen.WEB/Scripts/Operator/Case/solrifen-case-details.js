// Case card (Case/View): linked objects, off its pallet, unpack, delete, its summary (GetCaseDetailsAjax),
// label data (GetItemAjax), Pack and Repack.
var card = solrifenCard();
card.label("GetItemAjax");
card.confirm();
solrifenAjax("GET", document.getElementById("case-summary").getAttribute("data-url"), { id: card.id }, function (r) {
    document.getElementById("case-summary").textContent = r ? r.product_name + ", GTIN " + r.product_gtin + ", упаковок внутри: " + r.child_amount + ", код " + r.code : "";
});
