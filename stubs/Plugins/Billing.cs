// Stand-in for the Unibill store plug-in (Unibiller, PurchasableItem): there is no store, so nothing is owned or bought.
public class PurchasableItem {
}

public static class Unibiller {
	public static void Initialise (PurchasableItem[] items) {
	}
}
