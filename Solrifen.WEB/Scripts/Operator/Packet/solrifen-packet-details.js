// Pack card (Sn/View): linked objects, detach from its wrapper or case (RetrieveAjax), label data (GetSnAjax).
var card = solrifenCard();
card.label("GetSnAjax");
