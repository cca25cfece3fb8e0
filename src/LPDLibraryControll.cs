/*
 * Adds nothing to LPDDefault; the base behaviour handles this prefab.
 */
using UnityEngine;

public class LPDLibraryControll : LPDDefault {


}
