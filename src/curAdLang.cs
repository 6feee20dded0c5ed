public enum curAdLang
{
    // row index into the current_ads language sheet
    Title,
    Info_1,
    Info_2,
    Info_3
}
