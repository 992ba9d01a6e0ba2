/*
 * Shows how many of one world's four levels are unlocked, as "n/4", each time the object is
 * enabled. It treats listaNiveles as blocks of four positions (0-3, 4-7, 8-11, 12-15) and counts
 * the positions in each block that are at or below CurrentChampionshipLevel. indiceStages 1 to 4
 * picks which count is written; any other value writes nothing. For example, level 5 gives 4/4 for
 * block 1 and 2/4 for block 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class NivelesDesbloqueados : MonoBehaviour
{
public int indiceStages;
public int textoIndice1;
public int textoIndice2;
public int textoIndice3;
public int textoIndice4;

void OnEnable()
{
//contar cuantos hay del mundo 1
textoIndice1 = 0;
textoIndice2 = 0;
textoIndice3 = 0;
textoIndice4 = 0;

for (int i = 0; i<ControlNiveles.listaNiveles.Count; i++)
{
	if (i<4 && i<= ControlNiveles.CurrentChampionshipLevel)
	{textoIndice1++;}

	if (i>=4 && i<8 && i<= ControlNiveles.CurrentChampionshipLevel)
	{textoIndice2++;}

	if (i>=8 && i<12 && i<= ControlNiveles.CurrentChampionshipLevel)
	{textoIndice3++;}

	if (i>=12 && i<16 && i<= ControlNiveles.CurrentChampionshipLevel)
	{textoIndice4++;}
}
//Escribe los niveles desbloqueados según en el panel en que se haya clickado

if (indiceStages==1)
{gameObject.GetComponent<Text>().text= textoIndice1.ToString()+"/4";}

if (indiceStages==2)
{gameObject.GetComponent<Text>().text= textoIndice2.ToString()+"/4";}

if (indiceStages==3)
{gameObject.GetComponent<Text>().text= textoIndice3.ToString()+"/4";}

if (indiceStages==4)
{gameObject.GetComponent<Text>().text= textoIndice4.ToString()+"/4";}

}


}
