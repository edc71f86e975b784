/*
 * The expression (rule) editor dialog that commonDefs.expression_editor keeps for reuse. Nothing
 * in the program opens it yet; the type exists so the shared slot has its type.
 */
using System.Windows.Forms;

namespace commComponents.Calculator
{
    public class ExpressionEditor : Form
    {
    }
}
