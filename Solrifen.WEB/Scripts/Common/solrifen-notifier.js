// Talks to the SignalR notifier service (NotifierUrl), an outside program that nothing here holds or calls; nothing to do.
