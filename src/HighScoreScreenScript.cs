/*
 * Merges the current score from PlayerPrefs into a saved top-ten list, shows the list in
 * descending order, highlights matching rows and writes the list back to disk. An interstitial ad
 * is requested at start and shown once it loads. The button that returns to the main menu stays
 * inert until the ad has shown or failed to load. Loading goes through a binder that accepts only
 * the score container and int arrays.
 */
using UnityEngine;

using System.Collections;

using UnityEngine.UI;

using System.Runtime.Serialization;

using System.Runtime.Serialization.Formatters.Binary;

using System.IO;

public class HighScoreScreenScript : MonoBehaviour {

	public int[] scores;

	public int myHighScore;

	public Text[] highScoreTexts;

	public AdManagerClass advertising;

	private bool adShown;


	void Start () {

		advertising.RequestInterstitial();

		adShown=false;

		myHighScore = PlayerPrefs.GetInt("CurrentHighScore");
		
		// With no save file these ten zeros are what gets merged and saved; the merge below relies
		// on the list holding ten entries.
		scores = new int[10];
		LoadHighScores();
		
		// Example: saved 50,40,30,…,0 plus current 45 sorts ascending, then reverses to
		// 50,45,40,…; the first ten are kept, so the lowest old score drops off.
		int[] tmpScore = new int[11];
		for(int i = 0; i < scores.Length; i++){
			tmpScore[i] = scores[i];
		}
		tmpScore[scores.Length] = myHighScore;
		
		System.Array.Sort(tmpScore);
		System.Array.Reverse(tmpScore);
		
		for(int j =0; j < scores.Length;j++){
			scores[j] = tmpScore[j];
		}
		for(int k = 0; k < scores.Length; k++){
			highScoreTexts[k].text = scores[k].ToString();
			// Every row equal to the current score gets the effect, so tied scores light up
			// several rows.
			if(scores[k]==myHighScore){
				highScoreTexts[k].gameObject.AddComponent<RainbowScript>();
			}
		}
		
		SaveHighScores();

	}
	
	void Update(){

		// The ad is attempted only once, since adShown is set whether it shows or fails.
		if(!adShown){
			if(advertising.interstitial.IsLoaded()){
				adShown = true;
				advertising.ShowInterstitialAd();
			}else if(advertising.adFailedToLoad){
				adShown = true;
			}
		}else{
			if(!LoadingInitiated)
				LoadingInitiated=true;
		}
		
	}

	bool LoadingInitiated;


	public void BackToMainMenu(){

		// This does nothing until Update has seen the ad shown or failed to load.
		if(LoadingInitiated){
			AutoFade.LoadLevel("MainMenu",1,1,Color.black);
		}

	}

	public AudioClip select;
		
	IEnumerator DelayedLoad(string level){
		
		Camera.main.GetComponent<AudioSource>().PlayOneShot(select);
		yield return new WaitForSeconds(select.length);
		
		if(level != "99"){
			AutoFade.LoadLevel("MainMenu",1,0.5f,Color.white);
		}else{
			Application.Quit();
		}
			
	}
	public void SaveHighScores(){
		
		if(!File.Exists(Application.persistentDataPath + "/highscores.dat")){
			
			BinaryFormatter bf = new BinaryFormatter();
			//Application.persistentDataPath is a string, so if you wanted you can put that into debug.log if you want to know where save games are located
			FileStream file = File.Create (Application.persistentDataPath + "/highscores.dat"); //you can call it anything you want
			HighScoresData data = new HighScoresData();
			data.scores = this.scores;
			bf.Serialize(file, data);
			file.Close();
			
		}else{
			
			BinaryFormatter bf = new BinaryFormatter();
			// Both branches write the same data to a freshly created file.
			File.Delete (Application.persistentDataPath + "/highscores.dat");
			FileStream file = File.Create (Application.persistentDataPath + "/highscores.dat"); //you can call it anything you want
			HighScoresData data = new HighScoresData();
			data.scores = this.scores;
			bf.Serialize(file, data);
			file.Close();
			
		}
	
	}

	public void LoadHighScores(){
	
		if(File.Exists(Application.persistentDataPath + "/highscores.dat")){
			
			BinaryFormatter bf = new BinaryFormatter();
			bf.Binder = new HighScoresDataBinder();
			FileStream file = File.Open(Application.persistentDataPath + "/highscores.dat", FileMode.Open);
			HighScoresData data = (HighScoresData)bf.Deserialize(file);
			this.scores = data.scores;
			file.Close();
			
		}
	
	}
	
}

[System.Serializable]
class HighScoresData {
	public int[] scores;
}

sealed class HighScoresDataBinder : SerializationBinder {

	public override System.Type BindToType(string assemblyName, string typeName){

		// Only these two type names resolve; anything else in the stream throws, so loading fails
		// with an exception.
		if(typeName == typeof(HighScoresData).FullName){
			return typeof(HighScoresData);
		}
		if(typeName == typeof(int[]).FullName){
			return typeof(int[]);
		}
		throw new SerializationException("Unexpected type in high score data: " + typeName);

	}

}
