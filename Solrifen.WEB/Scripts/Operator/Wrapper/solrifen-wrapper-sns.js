// Wrapper card: the packs inside; RetrieveChildAjax takes the pack's id.
card.contents(function (child) { return { id: child }; });
