// Package pages (Sn, Wrapper, Case, Pallet): lists, creation on the line, cards with their contents and the confirm
// of packing changes (Pack / Repack). Needs solrifen-common.js. Sn and Wrapper answer with lower-case keys (success,
// description, item, data), Case and Pallet with capitalised ones (Result, Description, Item, Data): solrifenKey reads both.
function solrifenKey(r, k) { return r == null ? null : r[k] !== undefined ? r[k] : r[k.charAt(0).toUpperCase() + k.slice(1)]; }
function solrifenOk(r) { return !!(r && (r.success || r.Result)); }

// Table `table` (data-url, data-view) with rows [date, batch, serial, GTIN or child amount, status, colour, id],
// filtered by the form `filters`; the serial opens the card. POST: Sn/GetListAjax takes POST only.
function solrifenPackageList(table, filters) {
    var t = document.getElementById(table), view = t.getAttribute("data-view");
    return solrifenTable(t, t.getAttribute("data-url"), { method: "POST", filters: filters, row: function (c) {
        return [c[0], solrifenEsc(c[1]), solrifenLink(view + "/" + c[6], c[2]), solrifenEsc(c[3]), solrifenSpan(c[5], c[4])];
    } });
}

// The button "printed-only" shows the table "printed-table" (GetPrintedOnlyAjax).
function solrifenPrintedOnly() {
    var b = document.getElementById("printed-only");
    b.addEventListener("click", function () {
        b.disabled = true;
        document.getElementById("printed-table").hidden = false;
        solrifenPackageList("printed-table");
    });
}

// The form "create-form" asks the line (CreateAjax) for a new package in the batch typed and shows the answer.
function solrifenPackageCreate() {
    var f = document.getElementById("create-form");
    f.addEventListener("submit", function (e) {
        e.preventDefault();
        solrifenAjax("POST", f.action, { batch_serial: f.elements.batch_serial.value }, function (r) {
            f.querySelector("output").textContent = !r ? "Серия не найдена" : solrifenOk(r) ?
                "Создана упаковка, id " + (r.package_id || r.id || r.Id) : solrifenKey(r, "description");
        });
    });
}

// A card: element "card" (data-base: the controller's URL ending in "/", data-id) with the list "linked", the
// buttons "retrieve" (out of the parent), "unpack" and "delete" where present; "card-message" shows each answer.
function solrifenCard() {
    var el = document.getElementById("card"), base = el.getAttribute("data-base"), id = el.getAttribute("data-id");
    var msg = document.getElementById("card-message"), added = [];
    var card = {
        id: id,
        call: function (action, params, then) {
            solrifenAjax("POST", base + action, params || { id: id }, function (r) {
                msg.textContent = !r ? "Не выполнено" : solrifenKey(r, "description") || r.error || (solrifenOk(r) ? "Выполнено" : "");
                if (solrifenOk(r) && then) then(r);
            });
        },
        button: function (name, action, then) {
            var b = document.getElementById(name);
            if (b) b.addEventListener("click", function () { card.call(action, null, then); });
        },
        linked: function () { solrifenLinkedTables(document.getElementById("linked"), base + "LoadLinkedTablesAjax/" + id); },
        // Contents (GetChildListAjax rows [id, type, serial, (child amount,) status, colour]) in the table "children":
        // a row is taken out by RetrieveChildAjax with params(child id), or checked to go out on Repack.
        contents: function (params) {
            var t = document.getElementById("children");
            card.reload = function () {
                solrifenAjax("GET", base + "GetChildListAjax", { id: id }, function (r) {
                    (t.tBodies[0] || t.createTBody()).innerHTML = (solrifenKey(r, "data") || []).map(function (c) {
                        return "<tr><td>" + solrifenEsc(c[1]) + "</td><td>" + solrifenEsc(c[2]) + "</td><td>" + (c.length > 5 ? c[3] : "") +
                            "</td><td>" + solrifenSpan(c[c.length - 1], c[c.length - 2]) + '</td><td><input type="checkbox" value="' + c[0] +
                            '" title="Убрать при переупаковке" /> <button type="button" value="' + c[0] + '">Извлечь</button></td></tr>';
                    }).join("");
                });
            };
            t.addEventListener("click", function (e) {
                if (e.target.tagName == "BUTTON") card.call("RetrieveChildAjax", params(e.target.value), card.reload);
            });
            card.reload();
        },
        // The form "add-child" checks a scanned serial (AddChildAjax); a package that fits joins the list "added".
        addChild: function () {
            var f = document.getElementById("add-child");
            f.addEventListener("submit", function (e) {
                e.preventDefault();
                card.call("AddChildAjax", { id: id, serial: f.elements.serial.value }, function (r) {
                    var item = solrifenKey(r, "item");
                    added.push(item.id);
                    document.getElementById("added").insertAdjacentHTML("beforeend", "<li>" + solrifenEsc(item.type_text + " № " + item.serial) + "</li>");
                    f.reset();
                });
            });
        },
        // "pack" puts the added packages in (Pack); "repack" also takes out the checked rows (Repack).
        confirm: function () {
            function send(action, params) {
                params.id = id;
                params.addedItems = added;
                card.call(action, params, function () { added = []; document.getElementById("added").innerHTML = ""; card.reload(); });
            }
            document.getElementById("pack").addEventListener("click", function () { send("Pack", {}); });
            document.getElementById("repack").addEventListener("click", function () {
                send("Repack", { removedItems: [].map.call(document.querySelectorAll("#children :checked"), function (c) { return c.value; }) });
            });
        },
        // Label data: `action` answers the label as a JSON string; it goes into the list "label".
        label: function (action) {
            document.getElementById("show-label").addEventListener("click", function () {
                solrifenAjax("GET", base + action, { id: id }, function (r) {
                    var l = r ? JSON.parse(r) : {};
                    document.getElementById("label").innerHTML = Object.keys(l).map(function (k) {
                        return "<li>" + solrifenEsc(k) + ": " + (k == "image" ? '<img src="data:image/png;base64,' + solrifenEsc(l[k]) + '" />' : solrifenEsc(l[k])) + "</li>";
                    }).join("");
                });
            });
        }
    };
    // solrifen-linked-tables.js may come later in the page's bundle.
    document.addEventListener("DOMContentLoaded", card.linked);
    card.button("retrieve", "RetrieveAjax", card.linked);
    card.button("unpack", "UnpackAjax");
    var del = document.getElementById("delete");
    if (del) del.addEventListener("click", function () {
        solrifenDelete(base + "DeleteAjax", id, function (r) {
            if (solrifenOk(r)) location.href = base; else msg.textContent = solrifenKey(r, "description");
        });
    });
    return card;
}
