namespace DraroVexHandler
{
    // How the project uses MFC; its names are parsed into the VC project's own enum.
    enum UseOfMfc
    {
        useMfcStatic,
        useMfcDynamic
    }
}
