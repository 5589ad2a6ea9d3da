using System;
using System.Collections.Generic;
using System.Collections;

namespace Ease.Excel.Formulas
{
    /// <summary>
    /// Converts an infix token list to postfix order. Parentheses are not pushed on the stack.
    /// Instead, each operator carries the nesting depth it was pushed at, and ")" emits the pending
    /// operators of the current depth, each followed by a ")" token. For example, ( a + b ) * c
    /// gives a b + ) c *, and a + b * c gives a b c * +.
    /// </summary>
    class ReversePolishNotation
    {
        // Operators
        // the variable that holds the parsed operator
        private string _op;

        // the variable that holds the BODMAS ordered level of the operator
        private short _level;

        // The bodmas level for parenthesis
        private short _curLevel;

        // Stack arrays
        private List<string> _opStack;
        private List<Int16> _levelStack;

        // top of stack index
        private short _stackTop;

        internal ReversePolishNotation()
        {
            _level = 0;
            _curLevel = 0;
            _stackTop = -1;
            _op = string.Empty;
            _opStack = new List<string>();
           
            // The stacks have a fixed 50 slots. Pushing a 51st pending operator makes the list
            // indexer throw ArgumentOutOfRangeException.
            for (int i = 0; i < 50; i++)
            {
               _opStack.Add(string.Empty);
            }
            _levelStack = new List<Int16>();
            for (int i = 0; i < 50; i++)
            {
                _levelStack.Add(0);
            }
        }

        // Helper functions for _stackArrays

        // Push an operator with its level onto the stack
        private void Push(string arithmaticOperator, Int16 level)
        {
            _stackTop++;
            _opStack[_stackTop] = arithmaticOperator;
            _levelStack[_stackTop] = level;
        }

        // Pop an operator and its level from the stack
        private bool Pop()
        {
            // Returns false when the stack is empty. Otherwise the popped entry is left in _op and
            // _level for the caller.
            if (_stackTop == -1)
            {
                return false;
            }

            _op = _opStack[_stackTop];
            _level = _levelStack[_stackTop];
            _stackTop--;
            return true;
        }
        internal List<string> ConvertToRPN(List<string> expressions)
        {

            String expression = string.Empty;
            List<string> RPNStack = new List<string>();
            // Only the stack top is reset here. _curLevel carries over between calls, so each
            // expression must close every parenthesis it opens.
            _stackTop = -1;

            for (int counter = 0; counter < expressions.Count; counter++)
            {
                expression = expressions[counter];
                if (expression.Equals(" "))
                {
                    continue;
                }
                // if the arithmatic operator is + or -
                else if (expression.Equals("+") || expression.Equals("-")) // Left to Right
                {
                    // Pops every operator of the current depth, whatever it is, and puts back the
                    // first one it finds from an outer depth.
                    while (Pop())
                    {
                        if (_level == _curLevel)
                        {
                            RPNStack.Add(_op);
                        }
                        else
                        {
                            Push(_op, _level);
                            break;
                        }
                    }
                    // Push operator on the stack
                    Push(expression, _curLevel);
                }

                // if the operator is * or /
                else if (expression.Equals("*") || expression.Equals("/")) // Left to Right
                {

                    // A pending ^, * or / at the same depth is popped (left to right). + and -
                    // stay below, which gives * and / the higher precedence.
                    while (Pop())
                    {
                        if (_level == _curLevel && (_op.Equals("^") || _op.Equals("*") || _op.Equals("/")))
                        {
                            RPNStack.Add(_op);
                        }
                        else
                        {
                            Push(_op, _level);
                            break;
                        }
                    }
                    // Push operator on the stack
                    Push(expression, _curLevel);
                }

                // if operator is ^
                else if (expression.Equals("^"))
                {
                    // the order is right to left so we do not pop any previous operators
                    // Push operator on the stack
                    Push(expression, _curLevel);
                }

                // if expression is a parethesis (
                else if (expression.Equals("("))
                {
                    _curLevel++;
                }

                // if expression is a parenthesis )
                else if (expression.Equals(")"))
                {
                    while (Pop())
                    {
                        if (_level == _curLevel)
                        {

                            RPNStack.Add(_op);
                            RPNStack.Add(")");

                        }
                        else
                        {
                            // Push operator on the stack
                            Push(_op, _level);
                            break;
                        }
                    }
                    _curLevel--;
                }
                else
                {
                    // Any token that is not an operator or parenthesis, such as an operand, goes
                    // straight to the output.
                    RPNStack.Add(expression);
                }

            }
            while (Pop())
            {
                RPNStack.Add(_op);
            }

            return RPNStack;

        }
        
    }
}
