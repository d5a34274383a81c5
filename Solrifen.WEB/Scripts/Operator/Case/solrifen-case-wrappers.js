// Case card: its contents (wrappers or packs); RetrieveChildAjax takes the case's id and the child's.
card.contents(function (child) { return { id: card.id, child_id: child }; });
