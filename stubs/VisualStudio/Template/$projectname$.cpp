#include "Resource.h"

/*@@*/#ifdef USE_RIBBON
// The main frame shows a ribbon.
#endif/*@@*/
/*@@*/#if !defined(USE_RIBBON) && (defined(CMDBARS_TOOLBAR) || defined(CMDBARS_MENU))
// The main frame shows command bars.
#endif/*@@*/
