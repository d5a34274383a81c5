// Holds the SignalR hub connection to the notifier and scanner services, outside programs that nothing here holds or calls; nothing to do.
