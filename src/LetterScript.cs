/*
 * Handles clicks and "blade" trigger contacts on one letter tile, building a chain of touching
 * tiles in the static list GameBoard.letters, which every tile shares. The first selection starts
 * the chain and sets GameBoard.counterOn. Later selections join only if they touch the chain's
 * last tile in one of the eight directions. A click on a tile that does not touch it resets the
 * other chain tiles to their level colours and starts a new chain. A click on a tile already in
 * the chain sets GameBoard.doubleClick. Tile data arrives as a string list through OnLoadObject.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;

public class LetterScript : MonoBehaviour {


    public string letter;
    public string locationRow;
    public string locationColumn;
    TextMeshProUGUI outText;

    /// <summary>
    /// Kept as a string and read with int.Parse when a chain is cleared: "0" gives white and "1" to
    /// "9" give colorLevel2 to colorLevel10. Any other number leaves the colour as it is, and text
    /// that is not a number throws FormatException.
    /// </summary>
    public string level = "0"; 
    Color32 colorLevel2 = new Color32(255, 182, 114, 255);
    Color32 colorLevel3 = new Color32(255, 114, 158, 255);
    Color32 colorLevel4 = new Color32(202, 114, 255, 255);
    Color32 colorLevel5 = new Color32(114, 174, 255, 255);
    Color32 colorLevel6 = new Color32(102, 255, 98, 255);
    Color32 colorLevel7 = new Color32(255, 234, 0, 255);
    Color32 colorLevel8 = new Color32(255, 150, 0, 255);
    Color32 colorLevel9 = new Color32(255, 100, 0, 255);
    Color32 colorLevel10 = new Color32(255, 26, 0, 255);


    // Start is called before the first frame update
    void Start() {
        // Looked up by object name once at Start; writeTitleTextScript writes to this field, so
        // hints only work after Start has run.
        outText = GameObject.Find("outText").GetComponent<TextMeshProUGUI>();
    }

    // Update is called once per frame
    void Update() {


    }

    /// <summary>
    /// The list must hold row, column, letter and level in that order, with at least four entries.
    /// A null list leaves the fields unchanged.
    /// </summary>
    void OnLoadObject(List<string> aList) {
        if (aList != null) {
            locationRow = aList[0];
            locationColumn = aList[1];
            letter = aList[2];
            level = aList[3];
        }

    }
    /// <summary>
    /// Static, so all tiles share one count; after seven hints in total, across all tiles, no more
    /// are shown.
    /// </summary>
    static int hintsShown = 0;
    void OnMouseDown() {
        // Tiles lettered "1" to "4" join the chain and set GameBoard.bomb only while counterOn is
        // false. Then the tile is already in the list, so on an empty chain the code below reaches
        // the last branch and also sets doubleClick.
        if (letter == "1" || letter == "2" || letter == "3" || letter == "4") {
            if (!GameBoard.counterOn) {
                GameBoard.letters.Add(this);
                GameBoard.bomb = true;
            }
        }


        // With an empty chain this tile starts it; counterOn stays true even after a later reset.
        if (GameBoard.letters.Count == 0) {
            if (hintsShown < 7) {
                StartCoroutine(writeTitleTextScript("Click on any adjacent letter tile to form a 3-letter word or greater."));
                hintsShown++;
            }
            
            gameObject.GetComponent<Renderer>().material.color = Color.cyan;
            GameBoard.letters.Add(this);
            GameBoard.counterOn = true;

        } else if (!GameBoard.letters.Contains(this)) {
            if (hintsShown < 7) {
                StartCoroutine(writeTitleTextScript("Double click on last letter to submit word."));
                hintsShown++;
            }

            // Only the most recent tile matters for adjacency, not any other tile in the chain.
            int x1 = int.Parse(GameBoard.letters[GameBoard.letters.Count - 1].locationRow);
            int y1 = int.Parse(GameBoard.letters[GameBoard.letters.Count - 1].locationColumn);
            int x = int.Parse(locationRow);
            int y = int.Parse(locationColumn);


            // The eight neighbour offsets. For example, a last tile at row 2, column 3 and a
            // clicked tile at row 3, column 4 match the second test (y1 == y - 1, x1 == x - 1).
            if (((y1 == y - 1) && (x1 == x)) ||
                ((y1 == y - 1) && (x1 == x - 1)) ||
                ((y1 == y) && (x1 == x - 1)) ||
                ((y1 == y + 1) && (x1 == x - 1)) ||
                ((y1 == y + 1) && (x1 == x)) ||
                ((y1 == y + 1) && (x1 == x + 1)) ||
                ((y1 == y) && (x1 == x + 1)) ||
                ((y1 == y - 1) && (x1 == x + 1))) {
                
                gameObject.GetComponent<Renderer>().material.color = Color.cyan;
                GameBoard.letters.Add(this);
            } else {
                //letter selected is not adjecent so clear color, clear letters, reselect new letter
                foreach (LetterScript l in GameBoard.letters.ToList()) {
                    if (l != null) { 
                        if (int.Parse(l.level) == 0) {
                            l.gameObject.GetComponent<Renderer>().material.color = Color.white;
                        } else if (int.Parse(l.level) == 1) {
                            l.gameObject.GetComponent<Renderer>().material.color = colorLevel2;
                        } else if (int.Parse(l.level) == 2) {
                            l.gameObject.GetComponent<Renderer>().material.color = colorLevel3;
                        } else if (int.Parse(l.level) == 3) {
                            l.gameObject.GetComponent<Renderer>().material.color = colorLevel4;
                        } else if (int.Parse(l.level) == 4) {
                            l.gameObject.GetComponent<Renderer>().material.color = colorLevel5;
                        } else if (int.Parse(l.level) == 5) {
                            l.gameObject.GetComponent<Renderer>().material.color = colorLevel6;
                        } else if (int.Parse(l.level) == 6) {
                            l.gameObject.GetComponent<Renderer>().material.color = colorLevel7;
                        } else if (int.Parse(l.level) == 7) {
                            l.gameObject.GetComponent<Renderer>().material.color = colorLevel8;
                        } else if (int.Parse(l.level) == 8) {
                            l.gameObject.GetComponent<Renderer>().material.color = colorLevel9;
                        } else if (int.Parse(l.level) == 9) {
                            l.gameObject.GetComponent<Renderer>().material.color = colorLevel10;
                        }
                    }
                    
                    
                }
                // Counter is reset with the chain, then this tile becomes the first entry of the
                // new one.
                GameBoard.letters.Clear();
                GameBoard.counter = 0;
                gameObject.GetComponent<Renderer>().material.color = Color.cyan;
                GameBoard.letters.Add(this);

            }

        } else {
            // Reached for any tile already in the chain, not only the last one.
            GameBoard.doubleClick = true;
        }

    }

    /// <summary>
    /// Shows the message for three seconds, then blanks the text.
    /// </summary>
    IEnumerator writeTitleTextScript(string aString) {
        outText.text = aString;
        yield return new WaitForSeconds(3);
        outText.text = string.Empty;
    }

    /// <summary>
    /// Same adjacency rule as a click, but with no hints. A non-touching contact is ignored rather
    /// than starting a new chain, and touching a tile already chained does nothing.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collision) {
        if (collision.tag == "blade") {
            if (GameBoard.letters.Count == 0) {

                gameObject.GetComponent<Renderer>().material.color = Color.cyan;
                GameBoard.letters.Add(this);

            } else if (!GameBoard.letters.Contains(this)) {
                int x1 = int.Parse(GameBoard.letters[GameBoard.letters.Count - 1].locationRow);
                int y1 = int.Parse(GameBoard.letters[GameBoard.letters.Count - 1].locationColumn);
                int x = int.Parse(locationRow);
                int y = int.Parse(locationColumn);

                if (((y1 == y - 1) && (x1 == x)) ||
                ((y1 == y - 1) && (x1 == x - 1)) ||
                ((y1 == y) && (x1 == x - 1)) ||
                ((y1 == y + 1) && (x1 == x - 1)) ||
                ((y1 == y + 1) && (x1 == x)) ||
                ((y1 == y + 1) && (x1 == x + 1)) ||
                ((y1 == y) && (x1 == x + 1)) ||
                ((y1 == y - 1) && (x1 == x + 1))) {

                    gameObject.GetComponent<Renderer>().material.color = Color.cyan;
                    GameBoard.letters.Add(this);
                }

            }
        }
    }

}
