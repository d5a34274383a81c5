// Order page (Production/View): polls the order every 2 seconds (GetItemAjax) into its [data-field] elements; the
// line commands; add a package (AddPackageAjax); export of the order's batch to CSV or XLSX (SaveToCsvAjax,
// SaveToXlsxAjax), whose file is then downloaded (Download).
(function () {
    var page = document.getElementById("production"), base = page.getAttribute("data-base"), id = page.getAttribute("data-id");
    var batchId = page.getAttribute("data-batch"), commands = document.getElementById("production-commands");
    function poll() {
        solrifenAjax("GET", base + "GetItemAjax", { id: id }, function (r) {
            if (!r) return;
            batchId = r.batch_id;
            [].forEach.call(page.querySelectorAll("[data-field]"), function (el) {
                var v = r[el.getAttribute("data-field")];
                el.textContent = v == null ? "" : v;
            });
            page.querySelector('[data-field="status_text"]').className = r.status_color;
            document.getElementById("progress").value = r.progress || 0;
        });
    }
    setInterval(poll, 2000);
    commands.innerHTML = productionButtons(id);
    productionOnCommands(commands, base, poll);
    document.getElementById("add-package").addEventListener("click", function () {
        productionCommand(base, "AddPackageAjax", { id: id, package_type: document.getElementById("package-type").value }, poll);
    });
    document.getElementById("export").addEventListener("click", function (e) {
        var action = e.target.getAttribute("data-export");
        if (action && !batchId) document.getElementById("production-message").textContent = "У задания еще нет серии";
        else if (action) solrifenAjax("POST", base + action, { batch_id: batchId }, function (r) {
            if (r && r.path) location.href = base + "Download?path=" + encodeURIComponent(r.path);
        });
    });
})();
