/*
 * Sorts the owner object by the number at the start of its name. If that number equals CorrectNum,
 * the name gets an "R" prefix and the object moves under CorrectGObjParent. Otherwise it gets "N"
 * and moves under InCorrectGObjParent.
 */
using UnityEngine;


namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Monster_Logic")]
	[Tooltip("Script that assign right/unright bool to obj" )]
	public class AddBoolToRightObj: FsmStateAction
	{
		[RequiredField]
		[Tooltip("The GameObject Clicked")]
		public FsmOwnerDefault gameObject;

		[RequiredField]
		[Tooltip("The Correct Number")]
		public FsmInt CorrectNum;

		[RequiredField]
		[Tooltip("The Correct GObj Parent")]
		public FsmGameObject CorrectGObjParent;

		[RequiredField]
		[Tooltip("The InCorrect GObj Parent")]
		public FsmGameObject InCorrectGObjParent;



		public override void OnEnter()
		{

			GameObject go = Fsm.GetOwnerDefaultTarget(gameObject);



			// Only the first character is parsed as a digit, so "7Pear" gives 7, and "10" gives 1
			// until the check below turns it into 10.
			int numberOnThisGObj = int.Parse(string.Empty + go.name[0]);

			// костыль на ноль: если второй символ имени '0', это число 10
			if(go.name[1] == '0')
			{
				numberOnThisGObj = 10;
			}

			bool isThisNumberCorrect = numberOnThisGObj == CorrectNum.Value;

			if(isThisNumberCorrect)
			{
				go.name = "R" + go.name;
				go.transform.parent = CorrectGObjParent.Value.transform;
			}
			else
			{
				go.name = "N" + go.name;
				go.transform.parent = InCorrectGObjParent.Value.transform;
			}

			Finish();
		}
	}
}
