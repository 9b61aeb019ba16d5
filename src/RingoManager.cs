/*
 * Toggles a retractable stadium by telling four windows and two roof pieces, each with a
 * StadiumControl, to all open or all close.
 */
using UnityEngine;

public class RingoManager : MonoBehaviour
{
    public void closeStadium(){
        // Only window1's open flag decides the direction, so the six parts are expected to stay in
        // step. Because open flips as soon as a command is given, calling this again mid-move
        // reverses them.
        if(window1.GetComponent<StadiumControl>().open){
            window1.GetComponent<StadiumControl>().closeStadium();
            window2.GetComponent<StadiumControl>().closeStadium();
            window3.GetComponent<StadiumControl>().closeStadium();
            window4.GetComponent<StadiumControl>().closeStadium();
            roof1.GetComponent<StadiumControl>().closeStadium();
            roof2.GetComponent<StadiumControl>().closeStadium();
        }
        else{
            window1.GetComponent<StadiumControl>().openStadium();
            window2.GetComponent<StadiumControl>().openStadium();
            window3.GetComponent<StadiumControl>().openStadium();
            window4.GetComponent<StadiumControl>().openStadium();
            roof1.GetComponent<StadiumControl>().openStadium();
            roof2.GetComponent<StadiumControl>().openStadium();
        }
    }

    public GameObject window1;
    public GameObject window2;
    public GameObject window3;
    public GameObject window4;

    public GameObject roof1;
    public GameObject roof2;
}
