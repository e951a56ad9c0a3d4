<%@ Control Language="C#" Inherits="inc_fileUpLoad" %>
<asp:FileUpload ID="imageFileUpLoad" runat="server" />
<asp:Button ID="actionUpLoad" runat="server" Text="上传" OnClick="actionUpLoad_Click" />
<div id="uploadps" runat="server"></div>
