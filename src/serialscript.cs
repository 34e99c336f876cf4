/*
 * Shows a serial created once per install and returns to scene 0 after storing an entered code
 * that matches the value the code derives from that serial.
 */
using UnityEngine;
using UnityEngine.UI; // for Image and Text data

public class serialscript : MonoBehaviour {
int serial;
int code;



void Start () {

serial = PlayerPrefs.GetInt("serial",-1);
if(serial==-1){serial=Random.Range(0,1000000)+30201;PlayerPrefs.SetInt("serial",serial);
	}
 GameObject.Find("Texten").GetComponent<Text>().text= "serial: "+serial.ToString();

}

public void OnEnterserial() {

 Text t = GameObject.Find("InputField").transform.FindChild("Text").GetComponent<Text>();
// When the text does not parse, the code becomes 0, which never matches.
int.TryParse(t.text, out code);


if(code == (serial+341)*3+1061 ){PlayerPrefs.SetInt("code",code);
Application.LoadLevel(0);}


}


void Update(){
 if (Input.GetKeyDown("escape")){
 Application.Quit();}

}


}
