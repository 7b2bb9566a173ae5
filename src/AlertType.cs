/// <summary>
/// Add new alert kinds at the end, since each name's position gives its number.
/// </summary>
public enum AlertType { None, Info, Question, Warning, Stars, Coin, Cristal, Unlem, MermiBitti, xP }
