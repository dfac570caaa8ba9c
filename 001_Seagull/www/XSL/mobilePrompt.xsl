<?xml version="1.0"?>
<!-- The data entry form for small screens: the same inputs as prompt.xsl. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:import href="prompt.xsl" />
</xsl:stylesheet>
