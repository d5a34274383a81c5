// solrifenDelete(url, id, done): after the user confirms, POSTs id to a delete action (Production/Delete,
// Wrapper/DeleteAjax, ...) and calls done(json). Needs solrifen-common.js.
function solrifenDelete(url, id, done) {
    if (confirm("Удалить?")) solrifenAjax("POST", url, { id: id }, done);
}
