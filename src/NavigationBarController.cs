/*
 * Top navigation bar. After the base initialization it shows the player's coins and a row of fuel
 * sprites taken from the game status, and it redraws both whenever the status raises onApplyFuel.
 * The gas button records this interface as the last one, puts the refill flow into addFuel mode
 * and opens the refill popup.
 */
using UnityEngine;

public class NavigationBarController : GenericInterfaceController {
    
    int totalCoins;
    TextMesh coinsToShow;
	
	public GameObject[] fuelLines;
	int fuel;
    public GameObject shopButton;

    public Sprite imgFuelFull, imgFuelEmpty;
    ISound soundManager;

    public override void Start()
    {
        base.Start();
        soundManager = GameManager.Instance.GetSoundManager();
        fuel = gameStatus.GetFuel();
        UpdateFuelLines();
        UpdateMoney();
        gameStatus.onApplyFuel += FuelHasChanged;
    }
	
	public void UpdateMoney () {		
		totalCoins= gameStatus.GetTotalCoins();
		// The MoneyText object is looked up again on every call.
		coinsToShow=GameObject.Find ("MoneyText").GetComponent<TextMesh>();
		coinsToShow.text=totalCoins+" $";		
	}

    void FuelHasChanged() {
        fuel = gameStatus.GetFuel();
        UpdateFuelLines();
        UpdateMoney();
    }
	
	public override void PerformClickActions(GameObject button)
	{
		base.PerformClickActions(button);
		if(button.name==AllButtons.GasButton_NavBar.ToString()){

            gameStatus.SetLastInterface(gameObject.name);
		    gameStatus.refill=GameStatus.Refill.addFuel;


            soundManager.AddFxSound(SoundNames.ButtonGeneric, false);
            LoadPopup(PopupNames.Refill_Popup.ToString(), gameObject);
            DisableButtons();

		}

	}
	
	void CheckFuel(){		
       // Adds one unit of fuel, stores and redraws it, then saves the game status.
       fuel++;
       gameStatus.SetFuel(fuel);
       UpdateFuelLines();     
       gameStatus.SaveGameStatus();
   }

   
   
   void UpdateFuelLines(){
       for(int i=0;i<fuelLines.Length;i++) {
           // Slots below the fuel count show the full sprite, and the rest show the empty one.
           // With fuel 3 and five lines, indices 0 to 2 are full and 3 and 4 are empty.
           if(i >= fuel){
               fuelLines[i].GetComponent<SpriteRenderer>().sprite =imgFuelEmpty;
           }
          else{
              fuelLines[i].GetComponent<SpriteRenderer>().sprite = imgFuelFull;
          }
	   }
   }

   public override void OnDestroy()
   {
       base.OnDestroy();
       // Removes the onApplyFuel handler so the status no longer calls into this destroyed object.
       gameStatus.onApplyFuel -= FuelHasChanged;
 
            
   }
}
