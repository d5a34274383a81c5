// Pallet card: the cases on it; RetrieveChildAjax takes the case's id.
card.contents(function (child) { return { id: child }; });
