/*
 * Declares the state and token enumerations used by the expression parser. They cover which branch
 * of an IIF is being short-circuited, which lexer state is active, the data type a token holds and
 * the kind of each token. Every value is an explicit small integer, and nothing here carries
 * behavior.
 */
using System.Reflection.Emit;
using commComponents.Calculator.Functions;
using commComponents.Calculator.Parser;

namespace commComponents.Calculator.Parser
{
	public enum IIFShortCircuitState
	{
		/// <summary>
		/// Condition, true branch and false branch are numbered 0, 1 and 2 in that order.
		/// </summary>
		ShortCircuit_Condition = 0x0000,
		ShortCircuit_True = 0x0001,
		ShortCircuit_False = 0x0002,
	}

	public enum ParseState
	{
		Parse_State_Operand = 0x0000,
		Parse_State_Operator = 0x0001,
		Parse_State_Quote = 0x0002,
		Parse_State_OperandFunction = 0x0003,
		Parse_State_Comment = 0x0004,
	}

	public enum TokenDataType
	{
		Token_DataType_None = 0x0000,
		Token_DataType_Variable = 0x0001,
		Token_DataType_Int = 0x0002,
		Token_DataType_Date = 0x0003,
		Token_DataType_Double = 0x0004,
		Token_DataType_String = 0x0005,
		Token_DataType_Boolean = 0x0006,
		Token_DataType_NULL = 0x0007
	}

	public enum TokenType
	{
		Token_Operand = 0x00,
		Token_Operand_Function_Start = 0x01,
		Token_Open_Parenthesis = 0x02,
		Token_Close_Parenthesis = 0x03,
		Token_Operand_Function_Stop = 0x04,
		Token_Operand_Function_Delimiter = 0x05,
		Token_Operator = 0x06,
		Token_Assignemt_Start = 0x07,
		Token_Assignment_Stop = 0x08
	}
}
