/*
 * Holds game progress in static fields, so the values last for the whole run of the application,
 * across scene loads. Most values are reached through paired Set and Get or Load methods, and a
 * few are public fields. ResetAll restores every value to its starting state for a new game,
 * except that florin entries keep their keys and have their flags set to true. Florin flags are
 * stored in two parallel lists keyed by a Y position.
 */
using UnityEngine;
using System.Collections.Generic;

public static class DataBaseScript
{
	/// <summary>
	/// These starting values must match the ones in ResetAll, which restores them for a new game.
	/// </summary>
	private static string m_PlayerNodeName = "StartNode";
	private static string m_CamPosName = "";
	private static int m_PlayerMoney = 2;

	private static int m_ItemsState = 0;

	/// <summary>
	/// Progress values stored as ints, 0 at start and after ResetAll; the Set methods store
	/// whatever they are given, unchecked.
	/// </summary>
	private static int m_HasBeenToGrave = 0;
	private static int m_HasSpokenToFatherAfterGrave = 0;
	private static int m_HasInteractedWithTheo = 0;
	private static int m_HasSpokenWithTeacher = 0;
	/// <summary>
	/// Starts false, but ResetAll sets it to true, so after a reset it reads true until
	/// SetJustStartedGame changes it.
	/// </summary>
	private static bool m_JuststartedGame = false;


	/// <summary>
	/// Parallel lists: FlorinListCheck holds the Y positions used as keys and FlorinList holds the
	/// flag at the same index, so both must grow together, as SetFlorinBool does.
	/// </summary>
	private static List<bool> FlorinList = new List<bool>();
	private static List<int> FlorinListCheck = new List<int>();


	/// <summary>
	/// Read every frame by ChangeSkyScript to pick the sky texture.
	/// </summary>
	private static bool m_IsItDay = true;
	/// <summary>
	/// Like Riddle2 and Riddle3 below, this field has no Set or Get method and is accessed
	/// directly.
	/// </summary>
	public static bool HasPickedUpFlorin = false;


	private static int m_AnnaState = 0;

	private static int m_FatherState = 0;
	private static bool m_FatherStateHasSolvedRiddle = false;

	private static int m_Riddle1State = 0;
	private static bool m_Riddle1IsCorrectAnswerGivenState = false;
	public static int Riddle2State = 0;
	public static bool Riddle2IsCorrectAnswerGivenState = false;
	public static int Riddle3State = 0;
	public static bool Riddle3IsCorrectAnswerGivenState = false;
	private static int m_Riddle5State = 0;
	private static bool m_Riddle5IsCorrectAnswerGivenState = false;

	private static int m_GraveRiddleState = 0;
	private static bool m_GraveRiddleIsCorrectAnswerGivenState = false;

	private static int m_StupidState = 0;

	private static int m_TeacherState = 0;
	private static bool m_TeacherHasCompletedTest = false;




	//SET methods:

	public static void SetFlorinBool(int YPos, bool state)
	{
		// A known Y position has its flag overwritten; a new one appends a key and its flag
		// together, so no key is ever added twice.
		if(FlorinListCheck.Contains(YPos))
		{
			int index = FlorinListCheck.IndexOf(YPos);
			FlorinList[index] = state;
		}
		else
		{
			FlorinListCheck.Add(YPos);
			FlorinList.Add(state);
		}
	}

	//Anna
	public static void SetNPCAnnaState(int a_State)
	{
		m_AnnaState = a_State;
	}

	//Vader
	public static void SetNPCFatherState(int a_State)
	{
		m_FatherState = a_State;
	}

	public static void SetNPCFatherStateHasSolvedRiddleState(bool a_State)
	{
		m_FatherStateHasSolvedRiddle = a_State;
	}

	public static void SetNPCRiddle1State(int a_State)
	{
		m_Riddle1State = a_State;
	}

	public static void SetNPCRiddle1IsCorrectAnswerGivenState(bool a_State)
	{
		m_Riddle1IsCorrectAnswerGivenState = a_State;
	}

	public static void SetNPCRiddle5State(int a_State)
	{
		m_Riddle5State = a_State;
	}

	public static void SetNPCRiddle5IsCorrectAnswerGivenState(bool a_State)
	{
		m_Riddle5IsCorrectAnswerGivenState = a_State;
	}


	public static void SetNPCGraveRiddleState(int a_State)
	{
		m_GraveRiddleState = a_State;
	}

	public static void SetNPCGraveRiddleIsCorrectAnswerGivenState(bool a_State)
	{
		m_GraveRiddleIsCorrectAnswerGivenState = a_State;
	}

	//Stupid
	public static void SetNPCStupidState(int a_State)
	{
		m_StupidState = a_State;
	}


	//Teacher
	public static void SetNPCTeacherState(int a_State)
	{
		m_TeacherState = a_State;
	}

	public static void SetNPCTeacherHasCompletedTestState(bool a_State)
	{
		m_TeacherHasCompletedTest = a_State;
	}

	public static void SetDayState(bool a_State)
	{
		m_IsItDay = a_State;
	}

	public static void SetJustStartedGame(bool a_State)
	{
		m_JuststartedGame = a_State;
	}

	//general data
	public static void SetCamPosName(string a_CamPos)
	{
		m_CamPosName = a_CamPos;
	}
	
	public static void SetNode(string a_Node)
	{
		m_PlayerNodeName = a_Node;
	}

	public static void SetMoney(int a_Money)
	{
		m_PlayerMoney = a_Money;
	}

	public static void SetItems(int a_ItemsState)
	{
		m_ItemsState = a_ItemsState;
	}

	public static void SetHasBeenToGrave(int a_Val)
	{
		m_HasBeenToGrave = a_Val;
	}

	public static void SetHasSpokenToFatherAfterGrave(int a_Val)
	{
		m_HasSpokenToFatherAfterGrave = a_Val;
	}

	public static void SetHasInteractedWithTheo(int a_Val)
	{
		m_HasInteractedWithTheo = a_Val;
	}

	public static void SetHasSpokenWithTeacher(int a_Val)
	{
		m_HasSpokenWithTeacher = a_Val;
	}

	public static void ResetAll()
	{
		m_CamPosName = "";
		m_PlayerNodeName = "StartNode";
		m_PlayerMoney = 2;
		m_ItemsState = 0;
		m_HasBeenToGrave = 0;
		m_HasSpokenToFatherAfterGrave = 0;
		m_HasInteractedWithTheo = 0;
		m_HasSpokenWithTeacher = 0;
		m_JuststartedGame = true;
		HasPickedUpFlorin = false;


		m_AnnaState = 0;
		m_FatherState = 0;
		m_Riddle1State = 0;
		Riddle2State = 0;
		Riddle3State = 0;
		m_Riddle5State = 0;
		m_GraveRiddleState = 0;
		m_StupidState = 0;
		m_TeacherState = 0;


		m_FatherStateHasSolvedRiddle = false;
		m_Riddle1IsCorrectAnswerGivenState = false;
		Riddle2IsCorrectAnswerGivenState = false;
		Riddle3IsCorrectAnswerGivenState = false;
		m_Riddle5IsCorrectAnswerGivenState = false;
		m_GraveRiddleIsCorrectAnswerGivenState = false;
		m_TeacherHasCompletedTest = false;
		m_IsItDay = true;

		// Florin keys stay registered, and every stored flag goes back to true.
		for(int i=0; i<FlorinList.Count; i++)
		{
			FlorinList[i] = true;
		}
	}

	////////////////
	//GET methods://
	////////////////

	public static bool GetFlorinBool(int YPos)
	{
		// A Y position never passed to SetFlorinBool reads as true, the same value ResetAll gives
		// stored ones.
		if(FlorinListCheck.Contains(YPos))
		{
			int index = FlorinListCheck.IndexOf(YPos);
			return FlorinList[index];
		}
		return true;
	}


	//Anna
	public static int GetNPCAnnaState()
	{
		return m_AnnaState;
	}
	
	//Vader
	public static int GetNPCFatherState()
	{
		return m_FatherState;
	}
	
	public static bool GetNPCFatherStateHasSolvedRiddleState()
	{
		return m_FatherStateHasSolvedRiddle;
	}
	
	public static int GetNPCRiddle1State()
	{
		return m_Riddle1State;
	}
	
	public static bool GetNPCRiddle1IsCorrectAnswerGivenState()
	{
		return m_Riddle1IsCorrectAnswerGivenState;
	}
	
	public static int GetNPCRiddle5State()
	{
		return m_Riddle5State;
	}
	
	public static bool GetNPCRiddle5IsCorrectAnswerGivenState()
	{
		return m_Riddle5IsCorrectAnswerGivenState;
	}
	
	public static int GetNPCGraveRiddleState()
	{
		return m_GraveRiddleState;
	}
	
	public static bool GetNPCGraveRiddleIsCorrectAnswerGivenState()
	{
		return m_GraveRiddleIsCorrectAnswerGivenState;
	}
	
	//Stupid
	public static int GetNPCStupidState()
	{
		return m_StupidState;
	}
	
	
	//Teacher
	public static int GetNPCTeacherState()
	{
		return m_TeacherState;
	}
	
	public static bool GetNPCTeacherHasCompletedTestState()
	{
		return m_TeacherHasCompletedTest;
	}
	
	public static bool GetDayState()
	{
		return m_IsItDay;
	}

	public static bool GetStartedGameState()
	{
		return m_JuststartedGame;
	}

	public static string GetCamPosName()
	{
		return m_CamPosName;
	}

	/////////////
	//Load methods.//
	/////////////
	public static string LoadNode()
	{
		// The Load methods return the fields written by SetNode, SetItems and SetMoney.
		return m_PlayerNodeName;
	}
	
	public static int LoadItems()
	{
		return m_ItemsState;
	}
	
	public static int LoadMoney()
	{
		return m_PlayerMoney;
	}
	
	
	public static int HasBeenToGrave()
	{
		return m_HasBeenToGrave;
	}
	
	public static int HasSpokenToFatherAfterGrave()
	{
		return m_HasSpokenToFatherAfterGrave;
	}
	
	public static int HasInteractedWithTheo()
	{
		return m_HasInteractedWithTheo;
	}
	
	public static int HasSpokenWithTeacher()
	{
		return m_HasSpokenWithTeacher;
	}
}
