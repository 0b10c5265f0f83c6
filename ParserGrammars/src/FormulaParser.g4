// The formula language. Alternatives of expr are listed from the tightest binding to the loosest.
parser grammar FormulaParser;

options { tokenVocab = FormulaLexer; }

formula
    : expr EOF
    ;

expr
    : atom                                                          # atomExpr
    | LPAREN expr RPAREN                                            # parens
    | expr DOT ID (DOT ID)*                                         # exprIdExpr
    | ID (DOT ID)*                                                  # idExpr
    | PI (LPAREN RPAREN)?                                           # piExpr
    | IF LPAREN expr COMMA expr COMMA expr RPAREN                   # ifExpr
    | TRY LPAREN expr COMMA expr RPAREN                             # tryExpr
    | STRCAT LPAREN expr (COMMA expr)* RPAREN                       # strcatExpr
    | STRLEN LPAREN expr RPAREN                                     # strlenExpr
    | SUBSTR LPAREN expr COMMA expr (COMMA expr)? RPAREN             # substrExpr
    | LEFTSTR LPAREN expr COMMA expr RPAREN                         # leftstrExpr
    | RIGHTSTR LPAREN expr COMMA expr RPAREN                        # rightstrExpr
    | INSTR LPAREN expr COMMA expr RPAREN                           # instrExpr
    | op=(LCASE | UCASE | INIT) LPAREN expr RPAREN                  # strCaseExpr
    | FORMAT LPAREN expr (COMMA expr)* RPAREN                       # formatExpr
    | op=(AND | OR) LPAREN expr (COMMA expr)* RPAREN                # andOrFnExpr
    | op=(SQRT | LOG | EXP | ABS | ROUND | ROUNDUP | ROUNDDOWN | X | Y | Z | D) LPAREN expr RPAREN # unaryFnExpr
    | ROUND LPAREN expr COMMA expr RPAREN                           # binaryRoundExpr
    | op=(SIN | COS | TAN) LPAREN expr RPAREN                       # trigExpr
    | op=(Asin | Acos | Atan) LPAREN expr RPAREN                    # invTrigExpr
    | ATAN2 LPAREN expr COMMA expr RPAREN                           # atan2Expr
    | SUB expr                                                      # unaryMinusExpr
    | NOT expr                                                      # notExpr
    | <assoc=right> expr POW expr                                   # powExpr
    | expr op=(MUL | DIV) expr                                      # mulDiv
    | expr op=(ADD | SUB) expr                                      # addSub
    | expr op=(LT | LE | GT | GE) expr                              # relationalExpr
    | expr op=(EQ | NE) expr                                        # equalityExpr
    | expr AND expr                                                 # andExpr
    | expr OR expr                                                  # orExpr
    ;

atom
    : INT                                                           # integerAtom
    | value=(INT | FLOAT) unit=(Meter | Centimeter | Millimeter | Inch | Foot | Kilogram
          | Meter2 | SquareMeter | Foot2 | SquareFoot | CuFt | CubicMeter
          | Amp | Volt | VoltAmp | Watt | KAmp | KVolt | KVoltAmp | KWatt) # unitAtom
    | FLOAT                                                         # floatAtom
    | STRING                                                        # stringAtom
    | BOOL                                                          # booleanAtom
    ;
