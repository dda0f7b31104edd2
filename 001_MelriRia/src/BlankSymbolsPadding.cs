// SHELL
public class BlankSymbolsPadding
{
}
