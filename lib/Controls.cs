using System.Web.UI;

// The site's user controls that the pages declare fields of; the pages in this code set none of them.
public class WUC_Header : UserControl { }
public class WUC_Menu : UserControl { }
public class WUC_Banner : UserControl { }
public class WUC_Article : UserControl { }
public class WUC_Contact : UserControl { }
public class WUC_Footer : UserControl { }
public class WUC_MobileMenu : UserControl { }
public class WUC_Service : UserControl { }
