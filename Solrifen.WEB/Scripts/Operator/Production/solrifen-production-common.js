// Shared by the production pages (needs solrifen-common.js). The pages put the Production actions' base URL in
// the data-base attribute of #production.
// productionCommand(base, action, params, done): POSTs a line command (StartOnlyAjax, StopProductionAjax,
// RestartProductionAjax, InterruptProductionAjax, ContinueProductionAjax, AddPackageAjax) and shows its answer
// in #production-message. productionButtons(id): the command buttons of an order; productionOnCommands(el, base,
// done) runs the command of a button clicked inside el.
// productionArticle(base, equipmentId, article, el): shows in el the data fields (GetArticleDetailsAjax) and
// aggregation levels (GetAggregationDetailsAjax) of an article; base is the Production or Equipment actions' URL.
var productionCommands = { StartOnlyAjax: "Запустить", StopProductionAjax: "Остановить", RestartProductionAjax: "Перезапустить",
    InterruptProductionAjax: "Прервать", ContinueProductionAjax: "Продолжить" };

function productionCommand(base, action, params, done) {
    solrifenAjax("POST", base + action, params, function (r) {
        var text = r && (r.description || r.descrition);
        document.getElementById("production-message").textContent = action + ": " +
            (r && r.result ? "выполнено" : "не выполнено") + (text ? " (" + text + ")" : "");
        if (done) done(r);
    });
}

function productionButtons(id) {
    return Object.keys(productionCommands).map(function (k) {
        return '<button type="button" data-cmd="' + k + '" data-id="' + solrifenEsc(id) + '">' + productionCommands[k] + "</button>";
    }).join(" ");
}

function productionOnCommands(el, base, done) {
    el.addEventListener("click", function (e) {
        var cmd = e.target.getAttribute("data-cmd");
        if (cmd) productionCommand(base, cmd, { id: e.target.getAttribute("data-id") }, done);
    });
}

function productionArticle(base, equipmentId, article, el) {
    var p = { equipment_id: equipmentId, article: article };
    el.innerHTML = "<h4>Поля данных</h4><table></table><h4>Уровни агрегации</h4><table></table>";
    var t = el.getElementsByTagName("table");
    solrifenAjax("GET", base + "GetArticleDetailsAjax", p, function (r) {
        t[0].innerHTML = "<tr><th>Уровень</th><th>Поле</th><th>Код</th></tr>" + (r ? JSON.parse(r).ArticleFieldsList : []).map(function (l) {
            return l.Elements.map(function (e) {
                return "<tr><td>" + l.Level + "</td><td>" + solrifenEsc(e.DisplayName) + "</td><td>" + solrifenEsc(e.Name) + "</td></tr>";
            }).join("");
        }).join("");
    });
    solrifenAjax("GET", base + "GetAggregationDetailsAjax", p, function (r) {
        t[1].innerHTML = "<tr><th>Уровень</th><th>Упаковка</th><th>Вложений</th></tr>" + (r ? JSON.parse(r).AggregationLevels : []).map(function (l) {
            return "<tr><td>" + l.Level + "</td><td>" + solrifenEsc(l.Name) + "</td><td>" + l.ChildCount + "</td></tr>";
        }).join("");
    });
}
