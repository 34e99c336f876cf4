/*
 * Runs the main menu. Start applies demo-mode locks and tuning values, then restores the volume,
 * quality level and control-option captions from PlayerPrefs. UI buttons pass a string ID to
 * ClickButton, which either flips a stored setting and refreshes its caption through the matching
 * update_ helper, or loads a scene by build index. Update eases the quality spinner toward the
 * angle for the current quality step on every frame. PlayerPrefs is the shared state, so the
 * helpers re-read it instead of relying on the fields.
 */
using UnityEngine;
using UnityEngine.UI; // for Image and Text data

public class menu_guimanagerscript : MonoBehaviour {
public Sprite logoimage;
public Sprite loadingbild = new Sprite();
public Sprite helpscreenimage;
public Sprite button_island_fullversiononly;
public Sprite button_meadow_fullversiononly;
public Sprite button_playground_fullversiononly;
public Sprite button_carpark_fullversiononly;

public bool demoversion;

int kvalitet;
int kvalitetadd;
float spinner_gradtal;

int keyb_input;
int throttle_zero;
int mode_touch;

bool helpscreen;
int i; 
int counter;


/// <summary>
/// Sets the input button caption from the stored mode and dims the buttons that have no effect in
/// that mode. ClickButton applies the same rule: setup, throttle and dead zone act only in mode 0,
/// and touch mode only in mode 1.
/// </summary>
void update_inputbutton(){
// 0 USB
// 1 touch
// 2 keyb
keyb_input = PlayerPrefs.GetInt("keyboardinput",0);
if(keyb_input==0){
 GameObject.Find("button_inputselect").transform.FindChild("Text").GetComponent<Text>().text= "Input:\r\nUSB Controller";
 GameObject.Find("button_setup").GetComponent<CanvasGroup>().alpha=1f;
 GameObject.Find("button_throttlezeroselect").GetComponent<CanvasGroup>().alpha=1f;
 GameObject.Find("button_deadzone").GetComponent<CanvasGroup>().alpha=1f;
 GameObject.Find("button_mode_touch").GetComponent<CanvasGroup>().alpha=0.3f;
}
if(keyb_input==1){
 GameObject.Find("button_inputselect").transform.FindChild("Text").GetComponent<Text>().text= "Input:\r\nTouchscreen controls";
 GameObject.Find("button_setup").GetComponent<CanvasGroup>().alpha=0.3f;
 GameObject.Find("button_throttlezeroselect").GetComponent<CanvasGroup>().alpha=0.3f;
 GameObject.Find("button_deadzone").GetComponent<CanvasGroup>().alpha=0.3f;
 GameObject.Find("button_mode_touch").GetComponent<CanvasGroup>().alpha=1f;
}
if(keyb_input==2){
 GameObject.Find("button_inputselect").transform.FindChild("Text").GetComponent<Text>().text= "Input: Keyboard\r\n(Not recommended)";
 GameObject.Find("button_setup").GetComponent<CanvasGroup>().alpha=0.3f;
 GameObject.Find("button_throttlezeroselect").GetComponent<CanvasGroup>().alpha=0.3f;
 GameObject.Find("button_deadzone").GetComponent<CanvasGroup>().alpha=0.3f;
 GameObject.Find("button_mode_touch").GetComponent<CanvasGroup>().alpha=0.3f;
}
}

void update_mode_touch_button() {
 // The touch mode defaults to 2 and ClickButton cycles it through 1 to 4.
 mode_touch = PlayerPrefs.GetInt("mode_touch",2);
 GameObject.Find("button_mode_touch").transform.FindChild("Text").GetComponent<Text>().text= "Touch\r\nMode "+mode_touch.ToString();
}



void update_throttlezerobutton(){
throttle_zero = PlayerPrefs.GetInt("throttlezero",0);
// Only a stored 1 means zero at the bottom; any other value is shown as center.
if(throttle_zero == 1){
GameObject.Find("button_throttlezeroselect").transform.FindChild("Text").GetComponent<Text>().text= "Throttle\r\nzero at\r\nbottom";
}else{
GameObject.Find("button_throttlezeroselect").transform.FindChild("Text").GetComponent<Text>().text= "Throttle\r\nzero at\r\ncenter";
	   }
}



void update_deadzonebutton(){
// The dead zone defaults to on, and any value other than 1 is shown as off.
int t = PlayerPrefs.GetInt("deadzone",1);
if(t == 1){
GameObject.Find("button_deadzone").transform.FindChild("Text").GetComponent<Text>().text= "Dead\r\nzone\r\nis on";
}else{
GameObject.Find("button_deadzone").transform.FindChild("Text").GetComponent<Text>().text= "Dead\r\nzone\r\nis off";
	   }
}
void Start () {
// The resolution texts and buttons are hidden on every start.
GameObject.Find("highrez_text").SetActive(false);
GameObject.Find("lowrez_text").SetActive(false);
GameObject.Find("button_highrez").SetActive(false);
GameObject.Find("button_lowrez").SetActive(false);
	
    // In demo mode, every start overwrites the tuning values with the same numbers that the
    // settings screen uses as its defaults, so custom tuning never carries over.
    if(demoversion){
PlayerPrefs.SetInt("throttlerate",6000);
PlayerPrefs.SetInt("yawrate",200);
PlayerPrefs.SetInt("cyclicrate",400);
PlayerPrefs.SetInt("selflevelling",20);
PlayerPrefs.SetInt("cameraangle",33600);
PlayerPrefs.SetInt("cameraFOV",6000);
PlayerPrefs.SetInt("mass",80);
PlayerPrefs.SetInt("drag",70);
PlayerPrefs.SetInt("angulardrag",600);
PlayerPrefs.SetInt("gravity",3000);
    }



    
    
  // The demo locks are enforced twice: these sprites and the dimmed settings button are visual
  // only, and ClickButton also checks demoversion before loading those scenes.
  if(demoversion){    
GameObject.Find("button_island").GetComponent<Image>().sprite = button_island_fullversiononly;
GameObject.Find("button_meadow").GetComponent<Image>().sprite = button_meadow_fullversiononly;
GameObject.Find("button_playground").GetComponent<Image>().sprite = button_playground_fullversiononly;
GameObject.Find("button_carpark").GetComponent<Image>().sprite = button_carpark_fullversiononly;
GameObject.Find("button_settings").transform.FindChild("Text").GetComponent<Text>().text = "Custom settings\r\nFull version only";
GameObject.Find("button_settings").GetComponent<CanvasGroup>().alpha = 0.3f;
  }
  
  
  
  PlayerPrefs.SetInt("race",0);
  // Restores normal game speed whatever time scale the previous scene left behind.
  Time.timeScale=1;
  // The stored volume is 0 to 100, and the float divisor maps it to 0 to 1; with integer division
  // every value below 100 would become 0.
  AudioListener.volume = PlayerPrefs.GetInt("soundvolume",100)/100f;
  // Only kvalitetadd keeps growing as the spinner is clicked, while the stored value and the
  // applied level are it modulo 6. Each step is 60 degrees, so six steps make one full turn.
  kvalitetadd=PlayerPrefs.GetInt("quality",5);
  spinner_gradtal=kvalitetadd*60;
  kvalitet=kvalitetadd%6;
  QualitySettings.SetQualityLevel(kvalitet,true);
  GameObject.Find("quality_spinner").GetComponent<Image>().transform.rotation = Quaternion.Euler(0,0,spinner_gradtal+120);
 

update_inputbutton();
update_throttlezerobutton();
update_deadzonebutton();
update_mode_touch_button();

 GameObject.Find("Slidervolume").GetComponent<Slider>().value = PlayerPrefs.GetInt("soundvolume",100);
}



/// <summary>
/// Only the stored value changes here; AudioListener.volume is set from it in Start.
/// </summary>
public void setvolume(){ 
 PlayerPrefs.SetInt("soundvolume",(int)GameObject.Find("Slidervolume").GetComponent<Slider>().value);
}



void Update(){

float newspinnerpos = kvalitetadd*60;
   spinner_gradtal+=(newspinnerpos -spinner_gradtal)/11;
 GameObject.Find("quality_spinner").GetComponent<Image>().transform.rotation = Quaternion.Euler(0,0,spinner_gradtal+120);
}


public void ClickButton(string buttonID) {
   // Each level button first shows the loading sprite and then loads its scene: 6 for desert, and
   // 7 to 10 for the levels that demo mode locks.
   if (buttonID == "desert") {
       GameObject.Find("button_desert").GetComponent<Image>().sprite = loadingbild;
Application.LoadLevel(6);}
    
	if (buttonID == "island"&& demoversion==false) {
       GameObject.Find("button_island").GetComponent<Image>().sprite = loadingbild;Application.LoadLevel(7);}
	if (buttonID == "meadow"&& demoversion==false) {
       GameObject.Find("button_meadow").GetComponent<Image>().sprite = loadingbild;Application.LoadLevel(8);}
	    if (buttonID == "playground"&& demoversion==false) {
       GameObject.Find("button_playground").GetComponent<Image>().sprite = loadingbild;Application.LoadLevel(9);}
		    if (buttonID == "carpark"&& demoversion==false) {
       GameObject.Find("button_carpark").GetComponent<Image>().sprite = loadingbild;Application.LoadLevel(10);}
	
	
    if (buttonID == "inputselect"){
	keyb_input = PlayerPrefs.GetInt("keyboardinput",0);
	keyb_input++;
	// The input mode cycles 0, 1, 2, 0.
	if(keyb_input>2){keyb_input=0;}
	PlayerPrefs.SetInt("keyboardinput",keyb_input);
	update_inputbutton();
	}
	// The mode is read again after the possible change above and is then used to ignore buttons
	// that are dimmed in the current mode.
	int keyb = PlayerPrefs.GetInt("keyboardinput",0); 
	if (buttonID == "setup" && keyb==0 ) {
	Application.LoadLevel(1);
	}
	
	if (buttonID == "throttlezeroselect" && keyb==0 ) {
	throttle_zero = PlayerPrefs.GetInt("throttlezero",0);
        if(throttle_zero== 1){throttle_zero=0;}else{throttle_zero=1;}
	PlayerPrefs.SetInt("throttlezero",throttle_zero);
	update_throttlezerobutton();
	}
	
	if (buttonID == "deadzone" && keyb==0 ) {
	int t = PlayerPrefs.GetInt("deadzone",1);
        if(t== 1){t=0;}else{t=1;}
	PlayerPrefs.SetInt("deadzone",t);
	update_deadzonebutton();
	}
	
	if (buttonID == "mode_touch" && keyb==1 ) {
	int t = PlayerPrefs.GetInt("mode_touch",2);
        // For example, 2 becomes 3, 4 becomes 1.
        t=(t%4)+1;
	PlayerPrefs.SetInt("mode_touch",t);
	update_mode_touch_button();
	}
	
	
	
	
	        if (buttonID == "settings"&& demoversion==false) {
	           Application.LoadLevel(2);
	           }
			   
		// What is stored is the wrapped level (0 to 5), so the next Start rebuilds kvalitetadd and
		// the spinner angle from that level alone.
		if (buttonID == "quality_spinner") {kvalitetadd++;kvalitet=kvalitetadd%6;PlayerPrefs.SetInt("quality",kvalitet);QualitySettings.SetQualityLevel(kvalitet,true);
}
		
				   
// Toggles the central image between the help screen and the logo.
if (buttonID == "help") {helpscreen=!helpscreen;
if(helpscreen){GameObject.Find("Image").GetComponent<Image>().sprite=helpscreenimage;}
else{GameObject.Find("Image").GetComponent<Image>().sprite=logoimage;}
}		
		
		
// Low resolution uses half the stored size, which with the fallbacks is 640 by 400.
if (buttonID == "lowrez" && counter>100) 
{Screen.SetResolution(PlayerPrefs.GetInt("resolutionx",1280)/2,PlayerPrefs.GetInt("resolutiony",800)/2,true);}
if (buttonID == "highrez" && counter>100) 
{Screen.SetResolution(PlayerPrefs.GetInt("resolutionx",1280),PlayerPrefs.GetInt("resolutiony",800),true);}
		if (buttonID == "quit") {
		 Application.Quit();}
		
	}

}
