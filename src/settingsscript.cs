/*
 * Edits ten flight and camera tuning values that PlayerPrefs stores as integers scaled by 100.
 * Start loads them into the sliders, Update rewrites each slider caption from the live slider
 * value, and ClickButton saves, discards or overwrites them. Presets write PlayerPrefs directly
 * and then reload the current scene, so that Start pushes the new values into the sliders.
 */
using UnityEngine;
using UnityEngine.UI; // for Image and Text data

public class settingsscript : MonoBehaviour {
void Start () {

// The fallback values here must match those written by resettodefault and by demo mode in the
// menu, or a fresh install would start from different tuning.
GameObject.Find("Sliderthrottle").GetComponent<Slider>().value = PlayerPrefs.GetInt("throttlerate",6000);
GameObject.Find("Slideryaw").GetComponent<Slider>().value = PlayerPrefs.GetInt("yawrate",200);
GameObject.Find("Slidercyclic").GetComponent<Slider>().value = PlayerPrefs.GetInt("cyclicrate",400);
GameObject.Find("Sliderselflevelling").GetComponent<Slider>().value = PlayerPrefs.GetInt("selflevelling",20);
GameObject.Find("Slidercameraangle").GetComponent<Slider>().value = PlayerPrefs.GetInt("cameraangle",33600);
GameObject.Find("SlidercameraFOV").GetComponent<Slider>().value = PlayerPrefs.GetInt("cameraFOV",6000);
GameObject.Find("Slidermass").GetComponent<Slider>().value = PlayerPrefs.GetInt("mass",80);
GameObject.Find("Sliderdrag").GetComponent<Slider>().value = PlayerPrefs.GetInt("drag",70);
GameObject.Find("Sliderangulardrag").GetComponent<Slider>().value = PlayerPrefs.GetInt("angulardrag",600);
GameObject.Find("Slidergravity").GetComponent<Slider>().value = PlayerPrefs.GetInt("gravity",3000);

}
public void ClickButton(string buttonID) {
   // The slider values are truncated to int before they are stored, and saving returns to the menu
   // in scene 0.
   if (buttonID == "back") {PlayerPrefs.SetInt("throttlerate",(int)GameObject.Find("Sliderthrottle").GetComponent<Slider>().value);
PlayerPrefs.SetInt("yawrate",(int)GameObject.Find("Slideryaw").GetComponent<Slider>().value);
PlayerPrefs.SetInt("cyclicrate",(int)GameObject.Find("Slidercyclic").GetComponent<Slider>().value);
PlayerPrefs.SetInt("selflevelling",(int)GameObject.Find("Sliderselflevelling").GetComponent<Slider>().value);
PlayerPrefs.SetInt("cameraangle",(int)GameObject.Find("Slidercameraangle").GetComponent<Slider>().value);
PlayerPrefs.SetInt("cameraFOV",(int)GameObject.Find("SlidercameraFOV").GetComponent<Slider>().value);
PlayerPrefs.SetInt("mass",(int)GameObject.Find("Slidermass").GetComponent<Slider>().value);
PlayerPrefs.SetInt("drag",(int)GameObject.Find("Sliderdrag").GetComponent<Slider>().value);
PlayerPrefs.SetInt("angulardrag",(int)GameObject.Find("Sliderangulardrag").GetComponent<Slider>().value);
PlayerPrefs.SetInt("gravity",(int)GameObject.Find("Slidergravity").GetComponent<Slider>().value);
Application.LoadLevel(0);
}
  // Cancel leaves PlayerPrefs untouched, so any slider edits are lost.
  if (buttonID == "cancel") {
Application.LoadLevel(0);
}


if (buttonID == "resettodefault") {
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
// The reload is what refreshes the sliders; without it they would keep their old positions, and
// pressing back would save those over the preset.
Application.LoadLevel(Application.loadedLevel);
}

// This preset leaves self-levelling at the default of 20.
if (buttonID == "preset_snappy") {
PlayerPrefs.SetInt("throttlerate",5000);
PlayerPrefs.SetInt("yawrate",300);
PlayerPrefs.SetInt("cyclicrate",700);
PlayerPrefs.SetInt("selflevelling",20);
PlayerPrefs.SetInt("cameraangle",33000);
PlayerPrefs.SetInt("cameraFOV",7000);
PlayerPrefs.SetInt("mass",50);
PlayerPrefs.SetInt("drag",100);
PlayerPrefs.SetInt("angulardrag",1400);
PlayerPrefs.SetInt("gravity",4200);
Application.LoadLevel(Application.loadedLevel);
}
}
void Update(){

 // Every caption divides by 100, and the format string sets the number of decimals, so a throttle
 // of 6000 shows as 60 and a self-levelling of 20 shows as 0.20.
 GameObject.Find("Sliderthrottle").transform.FindChild("Slidertext").GetComponent<Text>().text = "Throttle    "+((GameObject.Find("Sliderthrottle").GetComponent<Slider>().value)/100).ToString("n0");
 GameObject.Find("Slideryaw").transform.FindChild("Slidertext").GetComponent<Text>().text = "Yaw    "+((GameObject.Find("Slideryaw").GetComponent<Slider>().value)/100).ToString("n1");
 GameObject.Find("Slidercyclic").transform.FindChild("Slidertext").GetComponent<Text>().text = "Pitch/Roll    "+((GameObject.Find("Slidercyclic").GetComponent<Slider>().value)/100).ToString("n1");
 GameObject.Find("Sliderselflevelling").transform.FindChild("Slidertext").GetComponent<Text>().text = "Self-Levelling    "+((GameObject.Find("Sliderselflevelling").GetComponent<Slider>().value)/100).ToString("n2");
// The angle is shown as 360 minus the scaled value, so the default of 33600 shows as 24.
GameObject.Find("Slidercameraangle").transform.FindChild("Slidertext").GetComponent<Text>().text = "Angle    "+(360-(GameObject.Find("Slidercameraangle").GetComponent<Slider>().value)/100).ToString("n0");
GameObject.Find("SlidercameraFOV").transform.FindChild("Slidertext").GetComponent<Text>().text = "FOV    "+((GameObject.Find("SlidercameraFOV").GetComponent<Slider>().value)/100).ToString("n0");
GameObject.Find("Slidermass").transform.FindChild("Slidertext").GetComponent<Text>().text = "Mass    "+((GameObject.Find("Slidermass").GetComponent<Slider>().value)/100).ToString("n2");
GameObject.Find("Sliderdrag").transform.FindChild("Slidertext").GetComponent<Text>().text = "Drag    "+((GameObject.Find("Sliderdrag").GetComponent<Slider>().value)/100).ToString("n2");
GameObject.Find("Sliderangulardrag").transform.FindChild("Slidertext").GetComponent<Text>().text = "Angular Drag    "+((GameObject.Find("Sliderangulardrag").GetComponent<Slider>().value)/100).ToString("n1");
GameObject.Find("Slidergravity").transform.FindChild("Slidertext").GetComponent<Text>().text = "Gravity    "+((GameObject.Find("Slidergravity").GetComponent<Slider>().value)/100).ToString("n0");
}


}
