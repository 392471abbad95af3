/*
 * Each ChangeColor call sets this object's Text color to a table entry chosen with integer
 * Random.Range(0, 5), which yields 0 to 4.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextChangeColor : MonoBehaviour {

	Text myText;
	Color[] myColors = new Color[6];
	int randNum = 1;

	void Start () {
		myText = gameObject.GetComponent<Text>();
		myColors[1] = Color.blue;
		myColors[2] = Color.red;
		myColors[3] = Color.green;
		myColors[0] = Color.magenta;
        myColors[4] = Color.cyan;
        myColors[5] = Color.magenta;
    }
	
	public void ChangeColor () {
		randNum = Random.Range(0,5);
		myText.color = myColors[randNum];
	}
}
