/*
 * Shared helpers of the operator pages (plain JavaScript).
 * solrifenTable(table, url, options) -> { reload: function() }
 *   Fills the <tbody> of <table> `table` (element or id) from an action answering
 *   {draw, recordsTotal, recordsFiltered, data: [[cell, ...], ...]} (legacy sEcho/iTotalDisplayRecords/aaData too).
 *   Sends draw (and sEcho), start, length, order[0].column, order[0].dir (names MVC binds to TableParams from a
 *   query or a form) and the named fields of the <form>
 *   options.filters (element or id; its submit reloads from the first page).
 *   options: method "GET" (default) or "POST"; length (10); column (0) and dir ("desc") of the first sort;
 *   row(cells, tr) -> array of cell HTML (default: the cells as text). A click on a <th> sorts by it;
 *   the links under the table page through.
 * solrifenAjax(method, url, params, done): sends params (arrays as repeated keys), calls done(json, xhr).
 * solrifenEsc(text), solrifenSpan(cssClass, text), solrifenLink(href, text): HTML snippets.
 */
function solrifenEsc(s) { var d = document.createElement("div"); d.textContent = s == null ? "" : s; return d.innerHTML; }
function solrifenSpan(cls, text) { return '<span class="' + solrifenEsc(cls) + '">' + solrifenEsc(text) + '</span>'; }
function solrifenLink(href, text) { return '<a href="' + solrifenEsc(href) + '">' + solrifenEsc(text) + '</a>'; }

function solrifenAjax(method, url, params, done) {
    var q = [], x = new XMLHttpRequest();
    for (var k in params || {}) [].concat(params[k]).forEach(function (v) {
        if (v != null) q.push(encodeURIComponent(k) + "=" + encodeURIComponent(v));
    });
    if (method == "GET" && q.length) url += (url.indexOf("?") < 0 ? "?" : "&") + q.join("&");
    x.open(method, url);
    x.setRequestHeader("X-Requested-With", "XMLHttpRequest");
    if (method != "GET") x.setRequestHeader("Content-Type", "application/x-www-form-urlencoded");
    x.onload = function () { done(x.responseText ? JSON.parse(x.responseText) : null, x); };
    x.send(method == "GET" ? null : q.join("&"));
}

function solrifenTable(table, url, options) {
    var o = options || {}, t = typeof table == "string" ? document.getElementById(table) : table;
    var f = typeof o.filters == "string" ? document.getElementById(o.filters) : o.filters;
    var s = { draw: 0, start: 0, length: o.length || 10, column: o.column || 0, dir: o.dir || "desc", total: 0 };
    var pager = t.parentNode.insertBefore(document.createElement("div"), t.nextSibling);
    function load() {
        var p = { draw: ++s.draw, sEcho: s.draw, start: s.start, length: s.length, "order[0].column": s.column, "order[0].dir": s.dir };
        if (f) [].forEach.call(f.elements, function (e) {
            var opt = e.options && e.options[e.selectedIndex]; // an option without value ("<Любой>") sends nothing
            if (e.name && e.value !== "" && !(opt && !opt.hasAttribute("value")) && (e.type != "checkbox" || e.checked)) p[e.name] = e.value;
        });
        solrifenAjax(o.method || "GET", url, p, function (r) {
            if ((r.draw || r.sEcho) != s.draw) return;
            var data = r.data || r.aaData || [], b = t.tBodies[0] || t.createTBody();
            s.total = r.recordsFiltered != null ? r.recordsFiltered : r.iTotalDisplayRecords;
            b.innerHTML = "";
            data.forEach(function (cells) {
                var tr = b.insertRow();
                (o.row ? o.row(cells, tr) : cells.map(solrifenEsc)).forEach(function (h) { tr.insertCell().innerHTML = h; });
            });
            pager.innerHTML = '<a href="#" data-step="-1">&lt;</a> ' + (data.length ? s.start + 1 : 0) + "–" +
                (s.start + data.length) + " из " + s.total + ' <a href="#" data-step="1">&gt;</a>';
        });
    }
    pager.addEventListener("click", function (e) {
        var step = +e.target.getAttribute("data-step"), start = s.start + step * s.length;
        e.preventDefault();
        if (step && start >= 0 && start < s.total) { s.start = start; load(); }
    });
    if (t.tHead) [].forEach.call(t.tHead.rows[0].cells, function (th, i) {
        th.addEventListener("click", function () {
            s.dir = s.column == i && s.dir == "asc" ? "desc" : "asc"; s.column = i; s.start = 0; load();
        });
    });
    if (f) f.addEventListener("submit", function (e) { e.preventDefault(); s.start = 0; load(); });
    load();
    return { reload: load };
}
